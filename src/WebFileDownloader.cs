using System;
using System.IO;
using System.Net;

namespace UpdateCalrebex_2023
{
    public class WebFileDownloader
    {
        public delegate void FileDownloadSizeObtainedEventHandler(long iFileSize);
        public delegate void FileDownloadCompleteEventHandler();
        public delegate void FileDownloadFailedEventHandler(Exception ex);
        public delegate void AmountDownloadedChangedEventHandler(long iNewProgress);

        public event FileDownloadSizeObtainedEventHandler FileDownloadSizeObtained;
        public event FileDownloadCompleteEventHandler FileDownloadComplete;
        public event FileDownloadFailedEventHandler FileDownloadFailed;
        public event AmountDownloadedChangedEventHandler AmountDownloadedChanged;

        public void DownloadFileWithProgress(string URL, string Location)
        {
            try
            {
                using (WebResponse response = WebRequest.Create(URL).GetResponse())
                using (Stream input = response.GetResponseStream())
                using (FileStream output = new FileStream(Location, FileMode.Create))
                {
                    FileDownloadSizeObtained?.Invoke(response.ContentLength);
                    byte[] buffer = new byte[4096];
                    long total = 0;
                    int read;
                    while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        output.Write(buffer, 0, read);
                        total += read;
                        AmountDownloadedChanged?.Invoke(total);
                    }
                }
                FileDownloadComplete?.Invoke();
            }
            catch (Exception ex)
            {
                FileDownloadFailed?.Invoke(ex);
            }
        }

        public static string FormatFileSize(long Size)
        {
            string[] units = { "KB", "MB", "GB" };
            if (Size < 1024)
            {
                return Size + " bytes";
            }
            double value = Size / 1024.0;
            int unit = 0;
            while (value >= 1024 && unit < units.Length - 1)
            {
                value /= 1024;
                unit++;
            }
            return value.ToString("0.00") + " " + units[unit];
        }
    }
}
