// Stands in for Rg.Plugins.Popup.Services.PopupNavigation and IPopupNavigation: the stack of open
// popups. A pushed popup is parented to the running Application so its alerts and navigation work,
// and gets its Appearing; a popped one gets its Disappearing and is let go.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Services
{
    /// <summary>
    /// The library's IPopupNavigation also offers RemovePageAsync and the Pushing, Pushed, Popping
    /// and Popped events; this stub has only the stack, push, pop and pop-all.
    /// </summary>
    public interface IPopupNavigation
    {
        IReadOnlyList<PopupPage> PopupStack { get; }

        Task PushAsync(PopupPage page, bool animate = true);

        Task PopAsync(bool animate = true);

        Task PopAllAsync(bool animate = true);
    }

    public static class PopupNavigation
    {
        static IPopupNavigation instance;

        public static IPopupNavigation Instance
        {
            get { return instance ?? (instance = new PopupNavigationStack()); }
        }
    }

    internal class PopupNavigationStack : IPopupNavigation
    {
        readonly List<PopupPage> stack = new List<PopupPage>();

        public IReadOnlyList<PopupPage> PopupStack
        {
            get { return stack.AsReadOnly(); }
        }

        public async Task PushAsync(PopupPage page, bool animate = true)
        {
            if (page == null)
            {
                throw new ArgumentNullException(nameof(page));
            }
            if (stack.Contains(page))
            {
                throw new InvalidOperationException("The popup is already open.");
            }

            stack.Add(page);
            page.Parent = Application.Current;
            if (animate && page.Animation != null)
            {
                page.Animation.Preparing(page.Content, page);
            }
            page.SendAppearing();
            if (animate && page.Animation != null)
            {
                await page.Animation.Appearing(page.Content, page);
            }
        }

        public async Task PopAsync(bool animate = true)
        {
            if (stack.Count == 0)
            {
                throw new InvalidOperationException("There is no open popup to close.");
            }
            await RemoveAsync(stack[stack.Count - 1], animate);
        }

        public async Task PopAllAsync(bool animate = true)
        {
            while (stack.Count > 0)
            {
                await RemoveAsync(stack[stack.Count - 1], animate);
            }
        }

        async Task RemoveAsync(PopupPage page, bool animate)
        {
            if (animate && page.Animation != null)
            {
                await page.Animation.Disappearing(page.Content, page);
            }
            stack.Remove(page);
            page.SendDisappearing();
            page.Parent = null;
        }
    }
}
