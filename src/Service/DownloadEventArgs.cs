/*
 * Event arguments carrying one flag, FileSaved, which the constructor sets.
 */
using System;

namespace Mobility.Service
{
    public class DownloadEventArgs : EventArgs
    {
        public bool FileSaved = false;

        public DownloadEventArgs(bool fileSaved)
        {
            FileSaved = fileSaved;
        }
    }
}
