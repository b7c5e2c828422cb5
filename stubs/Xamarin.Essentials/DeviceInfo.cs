// Stands in for Xamarin.Essentials' DeviceInfo, DevicePlatform, DeviceDisplay and VersionTracking.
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

    public struct DisplayInfo
    {
        internal DisplayInfo(double height)
        {
            Height = height;
        }

        public double Height { get; }
    }

    public static class DeviceDisplay
    {
        /// <summary>There is no screen; this reports the height of a common 1080x1920 phone display, in pixels.</summary>
        public static DisplayInfo MainDisplayInfo
        {
            get { return new DisplayInfo(1920); }
        }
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
