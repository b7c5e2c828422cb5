// Stands in for Acr.UserDialogs' IUserDialogs: the loading indicator and alert calls the app makes.
using System;

namespace Acr.UserDialogs
{
    public interface IUserDialogs
    {
        void ShowLoading(string title = null, MaskType? maskType = null);

        void HideLoading();

        IDisposable Loading(string title = null, Action onCancel = null, string cancelText = null, bool show = true, MaskType? maskType = null);

        IDisposable Alert(string message, string title = null, string okText = null);
    }

    /// <summary>How the screen behind the loading indicator is masked; accepted and ignored here.</summary>
    public enum MaskType
    {
        None,
        Black
    }
}
