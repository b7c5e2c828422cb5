/*
 * Runs the customer issue page with a DetailsViewModel that the constructor creates, binds and
 * initialises. Tap handlers either ask the view model to navigate back or replace the whole main
 * page with a new dashboard master-detail layout, which drops the current navigation stack.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Mobility.ViewModels;
using Xamarin.Forms;

namespace Mobility.Views
{
    public partial class CustomerIssueView : ContentPage
    {

        private DetailsViewModel vm;
        private CancellationToken _token;
        public CustomerIssueView()
        {

            InitializeComponent();

            // A token created this way is the same as CancellationToken.None and never signals
            // cancellation.
            _token = new CancellationToken();

            vm = new DetailsViewModel(Navigation);

            this.BindingContext = vm;

            // Init runs after the binding context is set, so bindings are already attached when it
            // changes properties.
            vm.Init();
        }

        async void OnBackTapped(object sender, EventArgs e)
        {

            await vm.NavigateBackToComponents();

        }

        void OnRootTapped(object sender, EventArgs e)
        {

            Application.Current.MainPage = new MasterDetailPage
            {

                Master = new MenuPage(new NavigationPage(new Views.DashboardView())),
                Detail = new NavigationPage(new Views.DashboardView()),

            };
        }

        void OnBackToDashBoardTapped(object sender, EventArgs e)
        {
            Application.Current.MainPage = new MasterDetailPage
            {
                Master = new MenuPage(new NavigationPage(new Views.DashboardView())),
                Detail = new NavigationPage(new Views.DashboardView()),

            };
        }

        async void OnStatusTapped(object sender, EventArgs e)
        {

            await Task.Delay(100);

        }

        protected override bool OnBackButtonPressed()
        {

            vm.NotifyUserForUnsavedChanges();

            // Returning true stops the platform's default back navigation, so the page stays open
            // after the unsaved-changes notice.
            return true;

        }




    }
}
