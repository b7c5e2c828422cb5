using Mobility.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mobility.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ConfirmTripView : ContentPage
    {
        /// <summary>
        /// Built in code; the item template binds each trip's buttons to MenuSelectCommand.
        /// </summary>
        private StackLayout ItemsListView;

        /// <summary>
        /// Two-way IsBusy binding lets the view model end the refresh spinner.
        /// </summary>
        private void InitializeComponent()
        {
            var refreshView = new RefreshView();
            refreshView.SetBinding(RefreshView.CommandProperty, nameof(ConfirmTripViewModel.RefreshCommand));
            refreshView.SetBinding(RefreshView.IsRefreshingProperty, nameof(ConfirmTripViewModel.IsBusy), BindingMode.TwoWay);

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

            ItemsListView = new StackLayout();
            BindableLayout.SetItemTemplate(ItemsListView, new DataTemplate(() =>
            {
                var menuButtons = new StackLayout { Orientation = StackOrientation.Horizontal };
                for (int i = 0; i < 3; i++)
                {
                    var button = new Button();
                    button.SetBinding(Button.CommandProperty, new Binding(
                        nameof(ConfirmTripViewModel.MenuSelectCommand),
                        source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(ConfirmTripViewModel))));
                    button.SetBinding(Button.CommandParameterProperty, ".");
                    menuButtons.Children.Add(button);
                }
                return menuButtons;
            }));
            ItemsListView.SetBinding(BindableLayout.ItemsSourceProperty, nameof(ConfirmTripViewModel.ConfrimtripsItems));

            refreshView.Content = new ScrollView
            {
                Content = new StackLayout
                {
                    Padding = new Thickness(10),
                    Children = { loyaltyCard, noTourLabel, ItemsListView }
                }
            };

            Content = refreshView;
        }
    }
}
