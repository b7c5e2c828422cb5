// Stands in for Acr.UserDialogs' UserDialogs: keeps the loading state where a console "phone" can read it,
// and hands alerts on to the Xamarin.Forms main page.
using System;
using Xamarin.Forms;

namespace Acr.UserDialogs
{
    public class UserDialogs : IUserDialogs
    {
        private static readonly object Gate = new object();
        private static string loadingText;

        public static IUserDialogs Instance { get; } = new UserDialogs();

        /// <summary>Null while no loading indicator is shown, else its title (or "Loading" when it has none).</summary>
        public static string LoadingText
        {
            get
            {
                lock (Gate)
                {
                    return loadingText;
                }
            }
        }

        public void ShowLoading(string title = null, MaskType? maskType = null)
        {
            lock (Gate)
            {
                loadingText = string.IsNullOrEmpty(title) ? "Loading" : title;
            }
        }

        public void HideLoading()
        {
            lock (Gate)
            {
                loadingText = null;
            }
        }

        /// <summary>
        /// onCancel and cancelText are ignored here; the library shows a cancel button when
        /// onCancel is given.
        /// </summary>
        public IDisposable Loading(string title = null, Action onCancel = null, string cancelText = null, bool show = true, MaskType? maskType = null)
        {
            if (show)
            {
                ShowLoading(title, maskType);
            }
            return new OnDispose(HideLoading);
        }

        public IDisposable Alert(string message, string title = null, string okText = null)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                Page page = Application.Current?.MainPage;
                if (page != null)
                {
                    _ = page.DisplayAlert(title, message, okText ?? "OK");
                }
            });
            // Disposing this does nothing here, whereas the library's returned object closes the
            // alert.
            return new OnDispose(null);
        }

        private sealed class OnDispose : IDisposable
        {
            private Action action;

            public OnDispose(Action action)
            {
                this.action = action;
            }

            public void Dispose()
            {
                Action run = action;
                action = null;
                run?.Invoke();
            }
        }
    }
}
