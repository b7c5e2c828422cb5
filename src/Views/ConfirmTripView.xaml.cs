/*
 * Builds the trip page in code: a pull-to-refresh scroll holding a loyalty card, three tab
 * buttons, a no-tours message and a trip list, each bound by property name to the view model.
 */
using Mobility.ViewModels;
using Mobility.ViewModels.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mobility.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ConfirmTripView : ContentPage
    {
        /// <summary>
        /// Built in code; each trip is shown through the card template of LoadTripTemplate.
        /// </summary>
        private StackLayout ItemsListView;

        public ConfirmTripView()
        {
            // The locator wires the view model; the bindings created next resolve against it by
            // name.
            ViewModelLocator.SetAutoWireViewModel(this, true);
            InitializeComponent();
        }

        /// <summary>
        /// IsBusy ends the refresh spinner; the binding is one-way so that a pull does not set
        /// IsBusy before RefreshCommand runs, which would make the load return at once.
        /// </summary>
        private void InitializeComponent()
        {
            var refreshView = new RefreshView();
            refreshView.SetBinding(RefreshView.CommandProperty, nameof(ConfirmTripViewModel.RefreshCommand));
            refreshView.SetBinding(RefreshView.IsRefreshingProperty, nameof(ConfirmTripViewModel.IsBusy), BindingMode.OneWay);

            var clientNameLabel = new Label { FontAttributes = FontAttributes.Bold, TextColor = Color.White };
            clientNameLabel.SetBinding(Label.TextProperty, "LoyaltyData.Loyalty.ClientName");

            var accountNumberLabel = new Label { TextColor = Color.White };
            accountNumberLabel.SetBinding(Label.TextProperty, "LoyaltyData.Loyalty.LoyaltyAcNo");

            var pointsLabel = new Label { TextColor = Color.White };
            pointsLabel.SetBinding(Label.TextProperty, "LoyaltyData.Loyalty.LoyaltyPoints");

            var loyaltyCard = new Frame
            {
                CornerRadius = 10,
                HasShadow = true,
                Padding = new Thickness(15),
                Content = new StackLayout
                {
                    Children = { clientNameLabel, accountNumberLabel, pointsLabel }
                }
            };
            loyaltyCard.SetBinding(IsVisibleProperty, nameof(ConfirmTripViewModel.LoyaltyDataVisible));
            loyaltyCard.SetBinding(BackgroundColorProperty, "LoyaltyData.Loyalty.CssColour");
            loyaltyCard.SetBinding(Frame.BorderColorProperty, "LoyaltyData.Loyalty.CssColour");

            var loyaltyTap = new TapGestureRecognizer();
            loyaltyTap.SetBinding(TapGestureRecognizer.CommandProperty, nameof(ConfirmTripViewModel.LoyaltyCommand));
            loyaltyCard.GestureRecognizers.Add(loyaltyTap);

            var noTourLabel = new Label
            {
                Text = "No tours available",
                HorizontalTextAlignment = TextAlignment.Center,
                Margin = new Thickness(0, 20)
            };
            noTourLabel.SetBinding(IsVisibleProperty, nameof(ConfirmTripViewModel.IsTourNotAvailable));

            // The CONF / PAST / QUOTE tabs: MenuSelectCommand takes the tab number as text.
            var menuButtons = new StackLayout { Orientation = StackOrientation.Horizontal };
            string[] tabs = { "Upcoming", "Past", "Quotes" };
            for (int i = 0; i < 3; i++)
            {
                var button = new Button { Text = tabs[i], CommandParameter = (i + 1).ToString() };
                button.SetBinding(Button.CommandProperty, nameof(ConfirmTripViewModel.MenuSelectCommand));
                menuButtons.Children.Add(button);
            }

            ItemsListView = new StackLayout();
            BindableLayout.SetItemTemplate(ItemsListView, new DataTemplate(LoadTripTemplate));
            ItemsListView.SetBinding(BindableLayout.ItemsSourceProperty, nameof(ConfirmTripViewModel.ConfrimtripsItems));

            refreshView.Content = new ScrollView
            {
                Content = new StackLayout
                {
                    Padding = new Thickness(10),
                    Children = { loyaltyCard, menuButtons, noTourLabel, ItemsListView }
                }
            };

            Content = refreshView;
        }
    }
}
