// Stands in for the phone platform: what Xamarin.Forms.Forms.Init would hand the shared code on Android
// (platform services, device info, system styles, an animation ticker, the properties store).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace PhoneStandIn
{
    internal sealed class PhonePlatformServices : IPlatformServices
    {
        private static readonly HttpClient Http = new HttpClient();
        private readonly MainLoop loop;
        private readonly string storeFolder;

        public PhonePlatformServices(MainLoop loop, string storeFolder)
        {
            this.loop = loop;
            this.storeFolder = storeFolder;
        }

        public bool IsInvokeRequired => !loop.IsMainThread;
        public string RuntimePlatform => Device.Android;
        /// <summary>
        /// Always Light in this stub; on a device Xamarin.Forms reports the system's current light
        /// or dark setting.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;
        public void BeginInvokeOnMainThread(Action action) { loop.Post(action); }
        public Ticker CreateTicker() { return new PhoneTicker(loop); }
        public Assembly[] GetAssemblies() { return AppDomain.CurrentDomain.GetAssemblies(); }
        public string GetHash(string input) { return GetMD5Hash(input); }
        public Color GetNamedColor(string name) { return Color.Default; }
        /// <summary>
        /// Only prints the URI; the Android platform hands it to the system to open in a browser or
        /// another app.
        /// </summary>
        public void OpenUriAction(Uri uri) { Console.WriteLine("[browser] " + uri); }
        public void StartTimer(TimeSpan interval, Func<bool> callback) { loop.StartTimer(interval, callback); }
        public void QuitApplication() { Console.WriteLine("[quit]"); }
        public IIsolatedStorageFile GetUserStoreForApplication() { return new FolderStore(storeFolder); }

        public string GetMD5Hash(string input)
        {
            using (var md5 = MD5.Create())
            {
                return BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(input))).Replace("-", "").ToLowerInvariant();
            }
        }

        /// <summary>Android's sizes in sp for each named size.</summary>
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 14;
                case NamedSize.Medium: return 17;
                case NamedSize.Large: return 22;
                case NamedSize.Body: return 16;
                case NamedSize.Header: return 96;
                case NamedSize.Title: return 24;
                case NamedSize.Subtitle: return 16;
                case NamedSize.Caption: return 12;
                default: return 14;
            }
        }

        public async Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
        {
            var response = await Http.GetAsync(uri, cancellationToken).ConfigureAwait(false);
            return response.IsSuccessStatusCode ? await response.Content.ReadAsStreamAsync().ConfigureAwait(false) : null;
        }

        /// <summary>No native views here: every view measures as one line of text across its constraint.</summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
        {
            // No view is really measured here: every view gets a height of 20, and a width of 100
            // when the width is unconstrained, whereas on a device the native view measures
            // itself.
            double width = double.IsInfinity(widthConstraint) ? 100 : widthConstraint;
            return new SizeRequest(new Size(width, 20), new Size(10, 20));
        }
    }

    /// <summary>A 411 x 823 dp phone at scale 1, in portrait.</summary>
    internal sealed class PhoneDeviceInfo : DeviceInfo
    {
        public PhoneDeviceInfo() { CurrentOrientation = DeviceOrientation.Portrait; }
        public override Size PixelScreenSize => new Size(411, 823);
        public override Size ScaledScreenSize => new Size(411, 823);
        public override double ScalingFactor => 1;
    }

    /// <summary>The device styles (Device.Styles.*) the system theme provides.</summary>
    internal sealed class PhoneSystemResources : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources()
        {
            var resources = new ResourceDictionary();
            resources[Device.Styles.TitleStyleKey] = LabelStyle(24);
            resources[Device.Styles.SubtitleStyleKey] = LabelStyle(16);
            resources[Device.Styles.BodyStyleKey] = LabelStyle(16);
            resources[Device.Styles.CaptionStyleKey] = LabelStyle(12);
            resources[Device.Styles.ListItemTextStyleKey] = LabelStyle(16);
            resources[Device.Styles.ListItemDetailTextStyleKey] = LabelStyle(14);
            return resources;
        }

        private static Xamarin.Forms.Style LabelStyle(double fontSize)
        {
            var style = new Xamarin.Forms.Style(typeof(Label));
            style.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = fontSize });
            return style;
        }
    }

    /// <summary>Application.Properties kept in memory for the life of the phone.</summary>
    internal sealed class PhonePropertiesStore : IDeserializer
    {
        private static IDictionary<string, object> saved = new Dictionary<string, object>();
        /// <summary>
        /// Properties stay in a static dictionary and are never written to disk, unlike the Forms
        /// store, which serializes them to a file in isolated storage.
        /// </summary>
        public Task<IDictionary<string, object>> DeserializePropertiesAsync() { return Task.FromResult<IDictionary<string, object>>(new Dictionary<string, object>(saved)); }
        public Task SerializePropertiesAsync(IDictionary<string, object> properties) { saved = new Dictionary<string, object>(properties); return Task.CompletedTask; }
    }

    /// <summary>Animations are switched off system-wide (as with Android's "remove animations"), so each one
    /// jumps to its end on the next main-loop turn.</summary>
    internal sealed class PhoneTicker : Ticker
    {
        private readonly MainLoop loop;
        private bool enabled;
        public PhoneTicker(MainLoop loop) { this.loop = loop; }
        public override bool SystemEnabled => false;

        protected override void EnableTimer()
        {
            enabled = true;
            loop.StartTimer(TimeSpan.FromMilliseconds(16), () => { if (enabled) SendFinish(); return enabled; }, countsAsActivity: true);
        }

        protected override void DisableTimer() { enabled = false; }
    }

    /// <summary>The app's isolated storage as a plain folder.</summary>
    internal sealed class FolderStore : IIsolatedStorageFile
    {
        private readonly string root;
        public FolderStore(string root) { this.root = root; }
        private string Full(string path) { return Path.Combine(root, path); }
        public Task CreateDirectoryAsync(string path) { Directory.CreateDirectory(Full(path)); return Task.CompletedTask; }
        public Task<bool> GetDirectoryExistsAsync(string path) { return Task.FromResult(Directory.Exists(Full(path))); }
        public Task<bool> GetFileExistsAsync(string path) { return Task.FromResult(File.Exists(Full(path))); }
        public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) { return Task.FromResult(new DateTimeOffset(File.GetLastWriteTimeUtc(Full(path)))); }
        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) { return Task.FromResult<Stream>(new FileStream(Full(path), mode, access)); }
        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) { return Task.FromResult<Stream>(new FileStream(Full(path), mode, access, share)); }
    }
}
