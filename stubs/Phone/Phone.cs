// Stands in for the phone platform: hosts the real Xamarin.Forms Application on a main thread of its own,
// does what Forms.Init and the Android renderers would do (platform services, alerts and action sheets,
// Appearing/Disappearing, list rows), runs typed commands and reports the screen once the app is idle.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Acr.UserDialogs;
using Mobility.Interfaces;
using Mobility.Services.Common;
using Mobility.Services.Share;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace PhoneStandIn
{
    /// <summary>One phone running one app. Only one may run at a time in a process (Forms' statics,
    /// Console.Out and Console.In are process-wide). All members may be called from any thread.</summary>
    public sealed partial class Phone : IDisposable
    {
        private static readonly PropertyInfo PlatformEnabled = typeof(VisualElement).GetProperty("IsPlatformEnabled", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);

        private readonly TextWriter originalOut;
        private readonly TextReader originalIn;
        private readonly ConsoleTap output;
        private readonly MainLoop loop;
        private readonly HttpWatch http;
        private readonly ScreenReader reader;
        private readonly List<Dialog> dialogs = new List<Dialog>();
        private List<Page> visible = new List<Page>();
        private ConsoleFeed feed;
        private TextReader installedIn;
        private Application app;
        private bool disposed;
        private string frameError;

        /// <summary>How long the app must stay quiet to count as idle, and the most a command waits for that.</summary>
        public int QuietMilliseconds { get; set; } = 300;
        public int MaxWaitMilliseconds { get; set; } = 30000;

        /// <summary>The screen as printed after the last command (or after start).</summary>
        public string LastScreen { get; private set; }

        /// <summary>What the app printed while starting, followed by the first screen.</summary>
        public string StartOutput { get; private set; }

        public Application App => app;

        /// <summary>Sets up the platform, creates the app on the phone's main thread and waits until it is idle.
        /// <paramref name="echo"/>, if given, also receives everything the app prints, as it is printed.
        /// <paramref name="dataDirectory"/>, if given, becomes the app's data folder ($MOBILITY_DATA_DIR).</summary>
        public Phone(Func<Application> createApp, TextWriter echo = null, string dataDirectory = null)
        {
            if (dataDirectory != null)
            {
                Directory.CreateDirectory(dataDirectory);
                Environment.SetEnvironmentVariable("MOBILITY_DATA_DIR", dataDirectory);
            }
            originalOut = Console.Out;
            originalIn = Console.In;
            output = new ConsoleTap { Echo = echo };
            Console.SetOut(output);
            loop = new MainLoop { Frame = OnFrame, Error = Report };
            http = new HttpWatch(loop.Touch);
            reader = new ScreenReader(PopupPages, () => dialogs.ToList(), LoadingText, Report);
            InstallFeed();
            try
            {
                loop.Invoke(() =>
                {
                    SetUpPlatform();
                    app = createApp();
                    // As the push plugin does once the platform's messaging service is up: hand over the device token.
                    Plugin.FirebasePushNotification.CrossFirebasePushNotification.DeliverToken();
                    return 0;
                });
                WaitIdle();
                LastScreen = loop.Invoke(() => reader.Read(app).Text);
                StartOutput = output.Take() + LastScreen;
            }
            catch
            {
                Dispose();
                throw;
            }
        }

        private void SetUpPlatform()
        {
            string store = Path.Combine(Path.GetTempPath(), "phone-store-" + Environment.ProcessId);
            Directory.CreateDirectory(store);
            Device.PlatformServices = new PhonePlatformServices(loop, store);
            Device.Info = new PhoneDeviceInfo();
            Ticker.SetDefault(new PhoneTicker(loop));
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.Register<ISystemResourcesProvider, PhoneSystemResources>();
            DependencyService.Register<IDeserializer, PhonePropertiesStore>();
            DependencyService.Register<IContactService, PhoneContactService>();
            DependencyService.Register<IFileSaveAndOpen, PhoneFileSaveAndOpen>();
            DependencyService.Register<IPhotoLibrary, PhonePhotoLibrary>();
            MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (page, args) => OnMain(() => ShowAlert(args)));
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName, (page, args) => OnMain(() => ShowSheet(args)));
            MessagingCenter.Subscribe<Page, PromptArguments>(this, Page.PromptSignalName, (page, args) => OnMain(() => ShowPrompt(args)));
        }

        private void OnMain(Action action)
        {
            if (loop.IsMainThread) action();
            else loop.Post(action);
        }

        // ---- commands ----

        /// <summary>Runs one typed command, waits until the app is idle, and returns what the app printed
        /// meanwhile followed by the screen.</summary>
        public string Execute(string command)
        {
            if (disposed) throw new ObjectDisposedException(nameof(Phone));
            InstallFeed();
            try
            {
                string message = loop.Invoke(() =>
                {
                    try { return Run((command ?? "").Trim()); }
                    catch (Exception ex)
                    {
                        Report(ex is TargetInvocationException && ex.InnerException != null ? ex.InnerException : ex);
                        return null;
                    }
                }, MaxWaitMilliseconds, () => feed.IsReading);
                if (message != null) Console.WriteLine(message);
                WaitIdle();
            }
            catch (TimeoutException)
            {
            }
            LastScreen = Screen();
            return output.Take() + LastScreen;
        }

        /// <summary>The current screen, without running anything (an ANR line if the main thread is stuck).</summary>
        public string Screen()
        {
            try { return loop.Invoke(() => reader.Read(app).Text, 5000); }
            catch (TimeoutException) { return "ANR: the app is not responding (its main thread is blocked)\n"; }
            catch (Exception ex) { return "!! the screen could not be read: " + ex.GetType().Name + ": " + ex.Message + "\n"; }
        }

        /// <summary>Runs a function on the phone's main thread (for tests that look at the app's objects).</summary>
        public T OnMainThread<T>(Func<T> function) { return loop.Invoke(function); }

        // ---- idleness ----

        /// <summary>Waits until nothing is queued on the main thread, no HTTP request is in flight and no one is
        /// waiting for a typed line, and that has lasted QuietMilliseconds; false if MaxWaitMilliseconds ran out.
        /// Timers that have ticked before (countdowns) do not count; a timer waiting for its first tick within
        /// 5 s does. (Thread-pool activity is not watched: test hosts keep the pool busy on their own.)</summary>
        public bool WaitIdle()
        {
            long start = loop.NowMs, readingSince = -1, readingTotal = 0;
            while (!disposed)
            {
                long now = loop.NowMs;
                bool reading = feed != null && feed.IsReading;
                if (reading && readingSince < 0) readingSince = now;
                if (!reading && readingSince >= 0) { readingTotal += now - readingSince; readingSince = -1; }
                bool quiet = !reading && loop.IsQuiet && http.InFlight <= 0;
                if (quiet && now - loop.LastActivityMs >= QuietMilliseconds) return true;
                if (!reading && now - start - readingTotal > MaxWaitMilliseconds)
                {
                    Console.WriteLine("[phone] still busy after " + MaxWaitMilliseconds / 1000 + " s (" + (loop.IsQuiet ? "" : "main thread, ")
                        + (http.InFlight > 0 ? http.InFlight + " HTTP requests in flight, " : "") + "last activity " + (loop.NowMs - loop.LastActivityMs) + " ms ago)");
                    return false;
                }
                Thread.Sleep(10);
            }
            return false;
        }

        private void InstallFeed()
        {
            if (installedIn != null && ReferenceEquals(Console.In, installedIn)) return;
            feed = new ConsoleFeed(Console.In, loop.Touch);
            Console.SetIn(feed);
            installedIn = Console.In;
        }

        // ---- the platform's pass after each batch of main-thread work ----

        private bool OnFrame()
        {
            if (app == null) return false;
            bool changed = UpdateAppearing();
            try
            {
                reader.Read(app);
                frameError = null;
            }
            catch (Exception ex)
            {
                // Reported once, not after every pass, so a broken screen does not keep the phone busy.
                string key = ex.GetType().Name + ex.Message;
                if (key != frameError) Report(ex);
                frameError = key;
                return changed;
            }
            return changed || reader.Created;
        }

        /// <summary>Sends Disappearing to pages that left the screen (innermost first) and Appearing to pages that
        /// came on it (outermost first). Page.SendAppearing passes itself on to a container's current page and
        /// ignores repeats, so each page gets each event once, as on a device.</summary>
        private bool UpdateAppearing()
        {
            var now = ScreenReader.VisiblePages(app, PopupPages());
            var gone = visible.Where(p => !now.Contains(p)).Reverse().ToList();
            var came = now.Where(p => !visible.Contains(p)).ToList();
            visible = now;
            foreach (var page in now)
            {
                if (!page.IsPlatformEnabled) Guard(() => PlatformEnabled.SetValue(page, true));
            }
            foreach (var page in gone) Guard(page.SendDisappearing);
            foreach (var page in came) Guard(page.SendAppearing);
            return gone.Count + came.Count > 0;
        }

        private void Guard(Action action)
        {
            try { action(); }
            catch (Exception ex) { Report(ex is TargetInvocationException && ex.InnerException != null ? ex.InnerException : ex); }
        }

        private void Report(Exception ex)
        {
            Console.WriteLine("[unhandled] " + ex.GetType().Name + ": " + ex.Message);
            originalOut.Flush();
            Console.Error.WriteLine("[phone] unhandled on the main thread: " + ex);
        }

        // ---- alerts, action sheets and prompts (what the platform does with Page.Display*) ----

        private void ShowAlert(AlertArguments args)
        {
            var dialog = new Dialog();
            string head = string.IsNullOrEmpty(args.Title) ? "" : ScreenReader.Clean(args.Title) + ": ";
            dialog.Text = "ALERT " + head + ScreenReader.Clean(args.Message);
            if (!string.IsNullOrEmpty(args.Accept)) dialog.Buttons.Add(args.Accept);
            if (!string.IsNullOrEmpty(args.Cancel)) dialog.Buttons.Add(args.Cancel);
            dialog.Text += string.Concat(dialog.Buttons.Select(b => " [" + b + "]"));
            dialog.Answer = button => Close(dialog, () => args.SetResult(!string.IsNullOrEmpty(args.Accept) && button == args.Accept));
            dialog.Dismiss = () => Close(dialog, () => args.SetResult(false));
            dialogs.Add(dialog);
        }

        private void ShowSheet(ActionSheetArguments args)
        {
            var dialog = new Dialog();
            dialog.Buttons.AddRange((args.Buttons ?? Enumerable.Empty<string>()).Where(b => b != null));
            if (!string.IsNullOrEmpty(args.Destruction)) dialog.Buttons.Add(args.Destruction);
            if (!string.IsNullOrEmpty(args.Cancel)) dialog.Buttons.Add(args.Cancel);
            dialog.Text = "SHEET " + ScreenReader.Clean(args.Title) + ":" + string.Concat(dialog.Buttons.Select(b => " [" + b + "]"));
            dialog.Answer = button => Close(dialog, () => args.SetResult(button));
            dialog.Dismiss = () => Close(dialog, () => args.SetResult(args.Cancel));
            dialogs.Add(dialog);
        }

        /// <summary>A prompt is answered with its accept button (result: the text set with "type prompt = ...",
        /// else its initial value) or its cancel button (null).</summary>
        private void ShowPrompt(PromptArguments args)
        {
            var dialog = new Dialog { PromptValue = args.InitialValue ?? "" };
            dialog.Buttons.Add(args.Accept);
            dialog.Buttons.Add(args.Cancel);
            dialog.Text = "PROMPT " + ScreenReader.Clean(args.Title) + ": " + ScreenReader.Clean(args.Message) + " [" + (args.Placeholder ?? "") + ": \u0001] [" + args.Accept + "] [" + args.Cancel + "]";
            dialog.Answer = button => Close(dialog, () => args.SetResult(button == args.Accept ? dialog.PromptValue : null));
            dialog.Dismiss = () => Close(dialog, () => args.SetResult(null));
            dialogs.Add(dialog);
        }

        private void Close(Dialog dialog, Action setResult)
        {
            dialogs.Remove(dialog);
            setResult();
        }

        // ---- what the popup and dialog stand-ins show ----

        private static IEnumerable<Page> PopupPages() { return PopupNavigation.Instance.PopupStack.ToList(); }

        private static string LoadingText() { return UserDialogs.LoadingText; }

        public void Dispose()
        {
            if (disposed) return;
            disposed = true;
            try
            {
                loop.Invoke(() =>
                {
                    MessagingCenter.Unsubscribe<Page, AlertArguments>(this, Page.AlertSignalName);
                    MessagingCenter.Unsubscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName);
                    MessagingCenter.Unsubscribe<Page, PromptArguments>(this, Page.PromptSignalName);
                    return 0;
                });
            }
            catch (Exception) { }
            loop.Dispose();
            http.Dispose();
            Console.SetOut(originalOut);
            Console.SetIn(originalIn);
        }
    }
}
