using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using Xunit;

namespace UpdateCalrebex_2023.Tests
{
    public class UpdateCalrebexTests : IDisposable
    {
        private const string Name = "prog.exe";
        private static readonly byte[] update = Enumerable.Range(0, 5000).Select(i => (byte)i).ToArray();
        // The update site of the tests' App.config: serves Files by path, 404 for the rest.
        private static readonly Dictionary<string, byte[]> Files = new Dictionary<string, byte[]>
        {
            { "/ABC_" + Name, update },
            { "/Protocolli.reg", new byte[] { 1, 2, 3 } },
        };
        private static readonly List<string> Requests = new List<string>();
        private static readonly HttpListener Listener = StartSite();

        private readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        private readonly UpdateCalrebex form = new UpdateCalrebex();

        public UpdateCalrebexTests()
        {
            Directory.CreateDirectory(folder);
            Environment.CurrentDirectory = folder;
            lock (Files)
            {
                Requests.Clear();
            }
            form.Show();
            typeof(UpdateCalrebex).GetField("NomeFileReale", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, Name);
        }

        public void Dispose()
        {
            form.Dispose();
        }

        private static HttpListener StartSite()
        {
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:18423/");
            listener.Start();
            new Thread(() =>
            {
                while (true)
                {
                    HttpListenerContext context = listener.GetContext();
                    byte[] body;
                    lock (Files)
                    {
                        Requests.Add(context.Request.Url.AbsolutePath);
                        Files.TryGetValue(context.Request.Url.AbsolutePath, out body);
                    }
                    if (body == null)
                    {
                        context.Response.StatusCode = 404;
                    }
                    else
                    {
                        context.Response.ContentLength64 = body.Length;
                        context.Response.OutputStream.Write(body, 0, body.Length);
                    }
                    context.Response.Close();
                }
            }) { IsBackground = true }.Start();
            return listener;
        }

        private void Download(string code, int mode)
        {
            form.TxTUrl.Text = code;
            form.CbModalita.SelectedIndex = mode;
            form.cmdDownload.PerformClick();
        }

        [Fact]
        public void StartListsTheModesWithStandardChosen()
        {
            Assert.Equal(new[] { "Standard", "Batch", "Network" }, form.CbModalita.Items.Cast<string>());
            Assert.Equal(0, form.CbModalita.SelectedIndex);
            Assert.Equal("", form.LBLprogress.Text);
            Assert.EndsWith("FW 4.7.2 vers. 12122022-003", form.Label2.Text);
        }

        [Fact]
        public void BatchHidesTheProgressAndStandardShowsItAgain()
        {
            form.CbModalita.SelectedIndex = 1;
            Assert.False(form.ProgBar.Visible || form.LBLprogress.Visible || form.Btn_DownloadFileReg.Visible);
            form.CbModalita.SelectedIndex = 0;
            Assert.True(form.ProgBar.Visible && form.LBLprogress.Visible && form.Btn_DownloadFileReg.Visible);
        }

        [Fact]
        public void StandardDownloadsTheUpdateWithProgress()
        {
            Download("ABC", 0);
            Assert.Equal(update, File.ReadAllBytes(Name));
            Assert.Equal(update.Length, form.ProgBar.Maximum);
            Assert.Equal("4.88 KB di 4.88 KB scaricati", form.LBLprogress.Text);
            Assert.Equal("Download completato!", form.cmdDownload.Text);
        }

        [Fact]
        public void StandardShowsTheFailureForAWrongCode()
        {
            Download("XYZ", 0);
            Assert.StartsWith("Errore!!!", form.cmdDownload.Text);
        }

        [Fact]
        public void ABlankCodeDownloadsNothing()
        {
            Download("  ", 0);
            Assert.Empty(Requests);
            Assert.False(File.Exists(Name));
        }

        [Fact]
        public void NetworkReplacesTheFile()
        {
            File.WriteAllText(Name, "old");
            Download("ABC", 2);
            Assert.Equal(update, File.ReadAllBytes(Name));
        }

        [Fact]
        public void BatchWritesAndRunsDownloadBat()
        {
            Download("ABC", 1);
            Assert.Contains("curl -o \"" + Name + "\" \"http://127.0.0.1:18423/ABC_" + Name + "\"", File.ReadAllText("Download.bat"));
            for (int i = 0; i < 100 && !(File.Exists(Name) && File.ReadAllBytes(Name).SequenceEqual(update)); i++)
            {
                Thread.Sleep(100);
            }
            Assert.Equal(update, File.ReadAllBytes(Name));
        }

        [Fact]
        public void TheQuestionMarkDownloadsTheRegistryFile()
        {
            form.Btn_DownloadFileReg.PerformClick();
            Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes("Protocolli.reg"));
        }

        [Fact]
        public void FormatFileSizeUsesEachUnit()
        {
            Assert.Equal("1023 bytes", WebFileDownloader.FormatFileSize(1023));
            Assert.Equal("1.50 KB", WebFileDownloader.FormatFileSize(1536));
            Assert.Equal("2.00 MB", WebFileDownloader.FormatFileSize(2L << 20));
            Assert.Equal("3.00 GB", WebFileDownloader.FormatFileSize(3L << 30));
        }
    }
}
