// Stands in for Xamarin.Essentials' DeviceInfo, DevicePlatform and VersionTracking.
using System.Reflection;
using System.Runtime.InteropServices;

namespace Xamarin.Essentials
{
    public sealed class DevicePlatform
    {
        private readonly string name;

        internal DevicePlatform(string name)
        {
            this.name = name;
        }

        public static DevicePlatform iOS { get; } = new DevicePlatform("iOS");

        public override string ToString()
        {
            return name;
        }
    }

    public static class DeviceInfo
    {
        /// <summary>The operating system this runs on; never iOS here.</summary>
        public static DevicePlatform Platform { get; } = new DevicePlatform(RuntimeInformation.OSDescription);
    }

    public static class VersionTracking
    {
        /// <summary>The entry assembly's version as major.minor.build, or "1.0.0" when there is none.</summary>
        public static string CurrentVersion
        {
            get
            {
                System.Version version = Assembly.GetEntryAssembly()?.GetName().Version;
                return version == null || version.Build < 0 ? "1.0.0" : version.ToString(3);
            }
        }
    }
}
