using Mobility.ViewModels.Base;
using System.Threading.Tasks;

namespace Mobility.Services
{
    /// <summary>
    /// Interface for Navigationservice
    /// </summary>
    public interface INavigationService
    {
        /// <summary>
        /// Gets the viewmodel of previous page
        /// </summary>
        ViewModelBase PreviousPageViewModel { get; }
        /// <summary>
        /// Sets up the first page. It returns void, so callers cannot await it or catch its errors
        /// before navigating further.
        /// </summary>
        void InitializeAsync();
        /// <summary>
        /// Method used to pop the modal page 
        /// </summary>
        Task PopModalAsync();

        /// <summary>
        /// Method used to pop the page on top of the navigation stack
        /// </summary>
        Task PopAsync();

        /// <summary>
        /// Method is used in navigation from one view to another
        /// </summary>
        /// <typeparam name="TViewModel">the view model</typeparam>
        Task NavigateToAsync<TViewModel>(object parameter = null) where TViewModel : ViewModelBase;

        /// <summary>
        /// Method used to remove the last page from stack
        /// </summary>
        Task RemoveLastFromBackStack();

        /// <summary>
        /// Method used to remove all pages from stack
        /// </summary>
        Task RemoveBackStackAsync(object parameter = null);
    }
}
