// Stands in for Xamarin.Essentials' FileSystem: the app's private data folder on this machine.
using System;
using System.IO;

namespace Xamarin.Essentials
{
    public static class FileSystem
    {
        /// <summary>
        /// $MOBILITY_DATA_DIR when set (read on every call), else LocalApplicationData/Mobility; created if missing.
        /// </summary>
        public static string AppDataDirectory
        {
            get
            {
                string directory = Environment.GetEnvironmentVariable("MOBILITY_DATA_DIR");
                if (string.IsNullOrEmpty(directory))
                {
                    directory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Mobility");
                }
                Directory.CreateDirectory(directory);
                return directory;
            }
        }
    }
}
