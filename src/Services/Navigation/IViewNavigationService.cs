/*
 * Initialize takes a Xamarin.Forms navigation stack and a SuperMapper; NavigateToAsync takes a
 * source object and an optional parameter that defaults to null.
 */
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Mobility.Services.Navigation
{
    public enum NavigationPageSource
    {
        Page1,
        Page2
    }

    public interface IViewNavigationService
    {
        void Initialize(INavigation navigation,SuperMapper navigationMapper);
        Task NavigateToAsync(object navigationSource, object parameter = null);
        Task GoBackAsync();
    }
}
