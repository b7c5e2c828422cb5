// Stands in for the phone platform: the DependencyService services an Android project hands the shared
// code (dialer, mail, SMS, WhatsApp, file viewer, photo library, downloads). Each does the plain device
// action: files are written under the app's data folder, and the action is printed as one line.
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using Mobility.Interfaces;
using Mobility.Service;
using Mobility.Services.Common;
using Mobility.Services.Share;
using Xamarin.Forms;

namespace PhoneStandIn
{
    internal static class AppData
    {
        /// <summary>Xamarin.Essentials.FileSystem.AppDataDirectory (the stand-in honours $MOBILITY_DATA_DIR).</summary>
        public static string Directory => Xamarin.Essentials.FileSystem.AppDataDirectory;

        public static string Save(string relativePath, byte[] data)
        {
            string path = Path.Combine(Directory, relativePath ?? "file");
            System.IO.Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllBytes(path, data ?? new byte[0]);
            return path;
        }

        public static string Size(string path) { return File.Exists(path) ? new FileInfo(path).Length + " bytes" : "missing"; }
    }

    public sealed class PhoneContactService : IContactService
    {
        public void dialCall(string number) { Console.WriteLine("[dial] " + number); }
        public void sendSms(string number) { Console.WriteLine("[sms] " + number); }
        public void openWhatsapp(string number) { Console.WriteLine("[whatsapp] " + number); }
        public void sendMail(string mailid) { Console.WriteLine("[email] to=" + mailid); }
    }

    public sealed class PhoneFileSaveAndOpen : IFileSaveAndOpen
    {
        public void SaveAndView(string fileName, byte[] file)
        {
            string path = AppData.Save(fileName, file);
            Console.WriteLine("[open] " + path + " (" + AppData.Size(path) + ")");
        }

        public void Open(string fileName, string filePath)
        {
            // The app hands in the saved file itself (the document's localPath); fileName is only its display name.
            string path = filePath ?? "";
            Console.WriteLine("[open] " + path + " (" + AppData.Size(path) + ")");
        }
    }

    public sealed class PhonePhotoLibrary : IPhotoLibrary
    {
        private static readonly HttpClient Http = new HttpClient();

        public event EventHandler<DownloadEventArgs> OnFileDownloaded;

        public Task<bool> SavePhotoAsync(byte[] data, string folder, string filename)
        {
            string path = AppData.Save(Path.Combine(folder ?? "", filename ?? "photo.jpg"), data);
            Console.WriteLine("[photo saved] " + path + " (" + AppData.Size(path) + ")");
            return Task.FromResult(true);
        }

        public Task<bool> SaveDocumentAsync(byte[] data, string filename)
        {
            string path = AppData.Save(filename, data);
            Console.WriteLine("[document saved] " + path + " (" + AppData.Size(path) + ")");
            return Task.FromResult(true);
        }

        public string GetPath() { return AppData.Directory; }

        /// <summary>Downloads in the background, then raises OnFileDownloaded on the main thread.</summary>
        public void DownloadDocumentInBackground(string fileurl, string filename)
        {
            Task.Run(async () =>
            {
                bool saved = false;
                try
                {
                    byte[] data = await Http.GetByteArrayAsync(fileurl).ConfigureAwait(false);
                    string path = AppData.Save(filename, data);
                    Console.WriteLine("[download] " + fileurl + " -> " + path + " (" + AppData.Size(path) + ")");
                    saved = true;
                }
                catch (Exception ex)
                {
                    Console.WriteLine("[download failed] " + fileurl + ": " + ex.Message);
                }
                Device.BeginInvokeOnMainThread(() => OnFileDownloaded?.Invoke(this, new DownloadEventArgs(saved)));
            });
        }
    }
}
