using Mobility.Models.Accomodation;
using Mobility.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mobility.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AccommodationView : ContentPage
    {
        /// <summary>
        /// Created in code rather than by XAML, so it stays null until InitializeComponent runs.
        /// </summary>
        private CollectionView AccomodationListView;

        public AccommodationView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Binding paths resolve against BindingContext, so nothing shows until a view model is
        /// assigned.
        /// </summary>
        private void InitializeComponent()
        {
            var syncTimeLabel = new Label();
            syncTimeLabel.SetBinding(Label.TextProperty, nameof(AccommodationViewModel.SyncTime), BindingMode.TwoWay);

            AccomodationListView = new CollectionView();
            AccomodationListView.SetBinding(ItemsView.ItemsSourceProperty, nameof(AccommodationViewModel.AccomadationItem), BindingMode.TwoWay);

            var refreshView = new RefreshView { Content = AccomodationListView };
            refreshView.SetBinding(RefreshView.CommandProperty, nameof(AccommodationViewModel.RefreshCommand));
            refreshView.SetBinding(RefreshView.IsRefreshingProperty, nameof(AccommodationViewModel.IsBusy), BindingMode.TwoWay);

            var layout = new Grid
            {
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Star }
                }
            };
            layout.Children.Add(syncTimeLabel, 0, 0);
            layout.Children.Add(refreshView, 0, 1);

            Content = layout;
        }
    }
}
