using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using UpdateCalrebex_2023;
using UpdateCalrebex_2023.My;

using static Microsoft.VisualBasic.CompilerServices.Operators;

namespace UpdateCalrebex_2023
{
    [DesignerGenerated]
    public partial class UpdateCalrebex : Form
    {
        private IContainer components;
        [AccessedThroughProperty("Btn_DownloadFileReg")]
        private Button _Btn_DownloadFileReg;

        [AccessedThroughProperty("Label3")]
        private Label _Label3;

        [AccessedThroughProperty("CbModalita")]
        private ComboBox _CbModalita;

        [AccessedThroughProperty("Label2")]
        private Label _Label2;
        [AccessedThroughProperty("Label1")]
        private Label _Label1;
        [AccessedThroughProperty("cmdDownload")]
        private Button _cmdDownload;
        [AccessedThroughProperty("LBLprogress")]
        private Label _LBLprogress;

        [AccessedThroughProperty("ProgBar")]
        private ProgressBar _ProgBar;

        [AccessedThroughProperty("TxTUrl")]
        private TextBox _TxTUrl;

        private static readonly string URL_MESSAGE = System.Configuration.ConfigurationManager.AppSettings["URL_MESSAGE"];
        private const string FILE_REG = "Protocolli.reg";
        private const string DIR_MESSAGE = "Scrivi la directory dove scaricare";

        [AccessedThroughProperty("_Downloader")]
        private WebFileDownloader __Downloader;

        private string NomeFileReale;

        private string URLOnline;

        private string PathLocal;

        public UpdateCalrebex()
        {
            FormClosed += new FormClosedEventHandler(UpdateCalrebex_FormClosed);
            Load += new EventHandler(frmDownloadEstrazioni_Load);
            InitializeComponent();
        }

        //Form overrides dispose to clean up the component list.
        [DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && components != null)
                {
                    components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        //Required by the Windows Form Designer
        //Do not modify it using the code editor.
        [DebuggerStepThrough()]
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(UpdateCalrebex));
            Btn_DownloadFileReg = new Button();
            Label3 = new Label();
            CbModalita = new ComboBox();
            Label2 = new Label();
            Label1 = new Label();
            cmdDownload = new Button();
            LBLprogress = new Label();
            ProgBar = new ProgressBar();
            TxTUrl = new TextBox();
            SuspendLayout();
            Btn_DownloadFileReg.BackColor = Color.Red;
            Btn_DownloadFileReg.Cursor = Cursors.Hand;
            Btn_DownloadFileReg.Font = new Font("Verdana", 15.75f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            Btn_DownloadFileReg.ForeColor = Color.Yellow;
            Btn_DownloadFileReg.Location = new Point(336, 7);
            Btn_DownloadFileReg.Name = "Btn_DownloadFileReg";
            Btn_DownloadFileReg.Size = new Size(42, 41);
            Btn_DownloadFileReg.TabIndex = 31;
            Btn_DownloadFileReg.Text = "?";
            Btn_DownloadFileReg.UseVisualStyleBackColor = false;
            Label3.AutoSize = true;
            Label3.Font = new Font("Verdana", 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            Label3.Location = new Point(245, 2);
            Label3.Name = "Label3";
            Label3.Size = new Size(54, 13);
            Label3.TabIndex = 30;
            Label3.Text = "Modalità";
            CbModalita.DropDownStyle = ComboBoxStyle.DropDownList;
            CbModalita.Font = new Font("Verdana", 9.0f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            CbModalita.FormattingEnabled = true;
            CbModalita.Location = new Point(216, 18);
            CbModalita.Name = "CbModalita";
            CbModalita.Size = new Size(119, 22);
            CbModalita.TabIndex = 29;
            Label2.BackColor = Color.FromArgb(192, 192, 255);
            Label2.Dock = DockStyle.Bottom;
            Label2.Font = new Font("Verdana", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            Label2.Location = new Point(0, 168);
            Label2.Name = "Label2";
            Label2.Size = new Size(387, 13);
            Label2.TabIndex = 28;
            Label2.Text = "www.evdatec.com";
            Label2.TextAlign = ContentAlignment.MiddleCenter;
            Label1.AutoSize = true;
            Label1.Font = new Font("Verdana", 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            Label1.Location = new Point(9, 2);
            Label1.Name = "Label1";
            Label1.Size = new Size(201, 13);
            Label1.TabIndex = 27;
            Label1.Text = "Inserire codice di aggiornamento:";
            cmdDownload.BackColor = Color.FromArgb(255, 192, 255);
            cmdDownload.Font = new Font("Verdana", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            cmdDownload.ForeColor = Color.Red;
            cmdDownload.Location = new Point(12, 103);
            cmdDownload.Name = "cmdDownload";
            cmdDownload.Size = new Size(357, 51);
            cmdDownload.TabIndex = 26;
            cmdDownload.Text = "Clicca per iniziare il download...";
            cmdDownload.UseVisualStyleBackColor = false;
            LBLprogress.AutoSize = true;
            LBLprogress.Font = new Font("Verdana", 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            LBLprogress.Location = new Point(12, 66);
            LBLprogress.Name = "LBLprogress";
            LBLprogress.Size = new Size(66, 13);
            LBLprogress.TabIndex = 25;
            LBLprogress.Text = "#progress";
            ProgBar.BackColor = Color.Red;
            ProgBar.Location = new Point(12, 82);
            ProgBar.Name = "ProgBar";
            ProgBar.Size = new Size(357, 15);
            ProgBar.TabIndex = 24;
            TxTUrl.BackColor = Color.Yellow;
            TxTUrl.Font = new Font("Bookman Old Style", 12.0f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            TxTUrl.Location = new Point(12, 18);
            TxTUrl.Name = "TxTUrl";
            TxTUrl.Size = new Size(198, 26);
            TxTUrl.TabIndex = 23;
            AutoScaleDimensions = new SizeF(6.0f, 13.0f);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.FromArgb(192, 255, 192);
            ClientSize = new Size(387, 181);
            Controls.Add(Btn_DownloadFileReg);
            Controls.Add(Label3);
            Controls.Add(CbModalita);
            Controls.Add(Label2);
            Controls.Add(Label1);
            Controls.Add(cmdDownload);
            Controls.Add(LBLprogress);
            Controls.Add(ProgBar);
            Controls.Add(TxTUrl);
            Icon = (Icon)resources.GetObject("$this.Icon");
            MaximizeBox = false;
            Name = "UpdateCalrebex";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Update software";
            ResumeLayout(false);
            PerformLayout();
        }

        public static void Main()
        {
            Application.EnableVisualStyles();
            Application.DoEvents();
            Application.Run(new UpdateCalrebex());
            Application.Exit();
        }

        internal virtual Button Btn_DownloadFileReg
        {
            get
            {
                return _Btn_DownloadFileReg;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler eventHandler = new EventHandler(Btn_DownloadFileReg_Click);
                Button button = _Btn_DownloadFileReg;
                if (button != null)
                {
                    button.Click -= eventHandler;
                }
                _Btn_DownloadFileReg = value;
                button = _Btn_DownloadFileReg;
                if (button != null)
                {
                    button.Click += eventHandler;
                }
            }
        }

        internal virtual Label Label3
        {
            get
            {
                return _Label3;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler eventHandler = new EventHandler(Label3_Click);
                Label label = _Label3;
                if (label != null)
                {
                    label.Click -= eventHandler;
                }
                _Label3 = value;
                label = _Label3;
                if (label != null)
                {
                    label.Click += eventHandler;
                }
            }
        }
        internal virtual ComboBox CbModalita
        {
            get
            {
                return _CbModalita;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler eventHandler = new EventHandler(CbModalita_SelectedIndexChanged);
                ComboBox comboBox = _CbModalita;
                if (comboBox != null)
                {
                    comboBox.SelectedIndexChanged -= eventHandler;
                }
                _CbModalita = value;
                comboBox = _CbModalita;
                if (comboBox != null)
                {
                    comboBox.SelectedIndexChanged += eventHandler;
                }
            }
        }

        internal virtual Label Label2
        {
            get
            {
                return _Label2;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler eventHandler = new EventHandler(Label2_Click);
                Label label = _Label2;
                if (label != null)
                {
                    label.Click -= eventHandler;
                }
                _Label2 = value;
                label = _Label2;
                if (label != null)
                {
                    label.Click += eventHandler;
                }
            }
        }
        internal virtual Label Label1
        {
            get
            {
                return _Label1;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler eventHandler = new EventHandler(Label1_Click);
                Label label = _Label1;
                if (label != null)
                {
                    label.Click -= eventHandler;
                }
                _Label1 = value;
                label = _Label1;
                if (label != null)
                {
                    label.Click += eventHandler;
                }
            }
        }

        internal virtual Button cmdDownload
        {
            get
            {
                return _cmdDownload;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler eventHandler = new EventHandler(cmdDownload_Click);
                Button button = _cmdDownload;
                if (button != null)
                {
                    button.Click -= eventHandler;
                }
                _cmdDownload = value;
                button = _cmdDownload;
                if (button != null)
                {
                    button.Click += eventHandler;
                }
            }
        }

        internal virtual Label LBLprogress
        {
            get
            {
                return _LBLprogress;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler eventHandler = new EventHandler(LBLprogress_Click);
                Label label = _LBLprogress;
                if (label != null)
                {
                    label.Click -= eventHandler;
                }
                _LBLprogress = value;
                label = _LBLprogress;
                if (label != null)
                {
                    label.Click += eventHandler;
                }
            }
        }
        internal virtual ProgressBar ProgBar
        {
            get
            {
                return _ProgBar;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler eventHandler = new EventHandler(ProgBar_Click);
                ProgressBar progressBar = _ProgBar;
                if (progressBar != null)
                {
                    progressBar.Click -= eventHandler;
                }
                _ProgBar = value;
                progressBar = _ProgBar;
                if (progressBar != null)
                {
                    progressBar.Click += eventHandler;
                }
            }
        }
        internal virtual TextBox TxTUrl
        {
            get
            {
                return _TxTUrl;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler eventHandler = new EventHandler(txtURL_GotFocus);
                EventHandler eventHandler2 = new EventHandler(txtURL_LostFocus);
                EventHandler eventHandler3 = new EventHandler(TxTUrl_TextChanged);
                TextBox textBoxBase = _TxTUrl;
                if (textBoxBase != null)
                {
                    textBoxBase.GotFocus -= eventHandler;
                    textBoxBase.LostFocus -= eventHandler2;
                    textBoxBase.TextChanged -= eventHandler3;
                }
                _TxTUrl = value;
                textBoxBase = _TxTUrl;
                if (textBoxBase != null)
                {
                    textBoxBase.GotFocus += eventHandler;
                    textBoxBase.LostFocus += eventHandler2;
                    textBoxBase.TextChanged += eventHandler3;
                }
            }
        }
        private WebFileDownloader _Downloader
        {
            get
            {
                return __Downloader;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                WebFileDownloader.FileDownloadSizeObtainedEventHandler sizeObtainedHandler = _Downloader_FileDownloadSizeObtained;
                WebFileDownloader.FileDownloadCompleteEventHandler completeHandler = _Downloader_FileDownloadComplete;
                WebFileDownloader.FileDownloadFailedEventHandler failedHandler = _Downloader_FileDownloadFailed;
                WebFileDownloader.AmountDownloadedChangedEventHandler amountDownloadedChangedEventHandler = _Downloader_AmountDownloadedChanged;
                WebFileDownloader webFileDownloader = __Downloader;
                if (webFileDownloader != null)
                {
                    webFileDownloader.FileDownloadSizeObtained -= sizeObtainedHandler;
                    webFileDownloader.FileDownloadComplete -= completeHandler;
                    webFileDownloader.FileDownloadFailed -= failedHandler;
                    webFileDownloader.AmountDownloadedChanged -= amountDownloadedChangedEventHandler;
                }
                __Downloader = value;
                webFileDownloader = __Downloader;
                if (webFileDownloader != null)
                {
                    webFileDownloader.FileDownloadSizeObtained += sizeObtainedHandler;
                    webFileDownloader.FileDownloadComplete += completeHandler;
                    webFileDownloader.FileDownloadFailed += failedHandler;
                    webFileDownloader.AmountDownloadedChanged += amountDownloadedChangedEventHandler;
                }
            }
        }
        private void txtURL_GotFocus(object sender, EventArgs e)
        {
        }

        private void txtURL_LostFocus(object sender, EventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
        private void cmdDownload_Click(object sender, EventArgs e)
        {
            if (CompareString(Strings.Trim(TxTUrl.Text), "", TextCompare: false) != 0)
            {
                URLOnline = URL_MESSAGE + Strings.Trim(TxTUrl.Text) + "_" + NomeFileReale;
                PathLocal = App_Path() + "/" + NomeFileReale;
                switch (CbModalita.SelectedIndex)
                {
                    case 0:
                        if (!Directory.Exists(App_Path()))
                        {
                            MessageBox.Show("Directory non valida per salvare. Scegli una Directory valida.", "Errore", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        }
                        else
                        {
                            DownloadConProgresso(URLOnline, PathLocal);
                        }

                        break;
                    case 1:
                        ScriviFileBatch(Strings.Trim(URLOnline), NomeFileReale);
                        break;
                    case 2:
                        try
                        {
                            if (File.Exists(PathLocal))
                            {
                                FileSystem.Kill(PathLocal);
                            }
                            MyProject.Computer.Network.DownloadFile(URLOnline, PathLocal, "", "", false, 5000, true);
                        }
                        catch (Exception ex3)
                        {
                            ProjectData.SetProjectError(ex3);
                            Exception ex = ex3;
                            MessageBox.Show("Errore: " + ex.Message);
                            ProjectData.ClearProjectError();
                        }

                        break;
                }
            }
        }

        private void DownloadConProgresso(string URL, string Location)
        {
            try
            {
                cmdDownload.Text = "Download in corso...";
                _Downloader = new WebFileDownloader();
                _Downloader.DownloadFileWithProgress(URL, Location);
            }
            catch (Exception ex2)
            {
                ProjectData.SetProjectError(ex2);
                Exception ex = ex2;
                MessageBox.Show("Errore: " + ex.Message);
                ProjectData.ClearProjectError();
            }
        }

        private void Btn_DownloadFileReg_Click(object sender, EventArgs e)
        {
            DownloadConProgresso(URL_MESSAGE + FILE_REG, App_Path() + "/" + FILE_REG);
        }

        private void ScriviFileBatch(string url, string nomeFile)
        {
            try
            {
                string pathBatch = App_Path() + "/Download.bat";
                File.WriteAllText(pathBatch, "curl -o \"" + nomeFile + "\" \"" + url + "\"\r\n");
                Process.Start("cmd.exe", "/c \"" + pathBatch + "\"");
            }
            catch (Exception ex2)
            {
                ProjectData.SetProjectError(ex2);
                Exception ex = ex2;
                MessageBox.Show("Errore: " + ex.Message);
                ProjectData.ClearProjectError();
            }
        }

        private string GetFileNameFromURL(string URL)
        {
            string result = ((URL.IndexOf('/') != -1) ? ("\\" + URL.Substring(URL.LastIndexOf('/') + 1)) : string.Empty);
            return result;
        }

        private void _Downloader_FileDownloadSizeObtained(long iFileSize)
        {
            ProgBar.Value = 0;
            ProgBar.Maximum = Convert.ToInt32(iFileSize);
        }
        private void _Downloader_FileDownloadComplete()
        {
            cmdDownload.Text = "Download completato!";
        }

        private void _Downloader_FileDownloadFailed(Exception ex)
        {
            cmdDownload.Text = "Errore!!! Riprova a digitare il codice o prova a settare i protocolli della rete mediante il file di registro (*.reg).";
        }

        private void _Downloader_AmountDownloadedChanged(long iNewProgress)
        {
            ProgBar.Value = Convert.ToInt32(iNewProgress);
            LBLprogress.Text = WebFileDownloader.FormatFileSize(iNewProgress) + " di " + WebFileDownloader.FormatFileSize(ProgBar.Maximum) + " scaricati";
            Application.DoEvents();
        }

        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
        private void UpdateCalrebex_FormClosed(object sender, FormClosedEventArgs e)
        {

            ProjectData.EndApp();
        }

        private void frmDownloadEstrazioni_Load(object sender, EventArgs e)
        {
            LBLprogress.Text = string.Empty;
            TopMost = true;
            string pubblicazione_app = "FW 4.7.2 vers. 12122022-003";
            Label2.Text = "www.evdatec.com - " + pubblicazione_app;
            CbModalita.Items.Clear();
            CbModalita.Items.Add("Standard");
            CbModalita.Items.Add("Batch");
            CbModalita.Items.Add("Network");
            CbModalita.SelectedIndex = 0;
            NomeFileReale = GetParametriUrl();
            Text = "Update software: " + NomeFileReale;
        }

        private void lnkMe_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
        }

        private void lnkForums_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
        }

        public string App_Path()
        {
            string currentDirectory = Environment.CurrentDirectory;
            return currentDirectory;
        }

        private void Button1_Click(object sender, EventArgs e)
        {

        }

        public string GetParametriUrl()
        {

            string ret = "/input=";

            string Param = "";

            foreach (String var in MyProject.Application.CommandLineArgs)
            {
                if (var.ToLower().StartsWith(ret))
                {
                    Param = var.Remove(0, ret.Length);
                }
            }

            return Param;
        }

        private void CbModalita_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                switch (CbModalita.SelectedIndex)
                {
                    case 0:
                        LBLprogress.Visible = true;
                        ProgBar.Visible = true;
                        Btn_DownloadFileReg.Visible = true;
                        break;
                    case 1:
                        LBLprogress.Visible = false;
                        ProgBar.Visible = false;
                        Btn_DownloadFileReg.Visible = false;
                        break;
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                Exception error = ex;
                ProjectData.ClearProjectError();
            }
        }

        private void Label2_Click(object sender, EventArgs e)
        {
        }

        private void ProgBar_Click(object sender, EventArgs e)
        {
        }

        private void LBLprogress_Click(object sender, EventArgs e)
        {
        }

        private void Label1_Click(object sender, EventArgs e)
        {
        }

        private void Label3_Click(object sender, EventArgs e)
        {
        }

        private void TxTUrl_TextChanged(object sender, EventArgs e)
        {
        }
    }
}
