/*
 * Both save calls report success as a bool, while DownloadDocumentInBackground returns nothing and
 * reports completion only through OnFileDownloaded. A caller therefore needs to subscribe to the
 * event before starting a download.
 */
using System;
using System.Threading.Tasks;

namespace Mobility.Services.Share
{
    public interface IPhotoLibrary
    {
        Task<bool> SavePhotoAsync(byte[] data, string folder, string filename);        
        Task<bool> SaveDocumentAsync(byte[] data, string filename);

        /// <summary>
        /// Raised when a download started by DownloadDocumentInBackground finishes.
        /// </summary>
        event EventHandler<Mobility.Service.DownloadEventArgs> OnFileDownloaded;

        void DownloadDocumentInBackground(string fileurl, string filename);

        string GetPath();

    }
}
