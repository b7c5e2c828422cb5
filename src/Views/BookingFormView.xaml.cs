using System;
using Mobility.Extensions;
using Mobility.Services;
using Mobility.ViewModels;
using Mobility.ViewModels.Base;
using Xamarin.CommunityToolkit.Effects;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace Mobility.Views
{
    public partial class BookingFormView : ContentPage
    {
        public BookingFormView()
        {
            InitializeComponent();
            BindableLayout.SetItemTemplate(DALVEVEX, new DataTemplate(LoadPassengerTemplate));
        }

        /// <summary>
        /// The cost summary and travel insurance pages are pushed as pages; the cost summary gets the
        /// booking form details this page loaded, the travel insurance page binds to this page's view model.
        /// </summary>
        private async void CostSummary_Clicked(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new HolidayCostSummaryView { DALVEVEXDetail = ((BookingFormViewModel)BindingContext).DALVEVEXDetail });
        }

        private async void TravelInsurance_Clicked(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new TravelInsuaranceView { BindingContext = BindingContext });
        }

        private async void BankDetails_Clicked(object sender, EventArgs e)
        {
            await ViewModelLocator.Resolve<INavigationService>().NavigateToAsync<BankDetailsViewModel>();
        }

        internal object LoadPassengerTemplate()
        {
            var grid = new Grid
            {
                ColumnDefinitions = new ColumnDefinitionCollection
                {
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Auto }
                },
                Margin = new Thickness(0, 0),
                Padding = new Thickness(5),
                MinimumHeightRequest = 40
            };
            // A missing "Primary" key returns null, and the cast to the Color value type then
            // throws, so the resource must exist.
            grid.BackgroundColor = (Color)FindResource("Primary");

            var tap = new TapGestureRecognizer();
            // The command lives on the page's binding context, not the row's, so the binding
            // goes through the passenger list "DALVEVEX".
            tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.GoToPassengerCommand", source: DALVEVEX));
            // "." passes the row's own binding context, the passenger item, as the command
            // parameter.
            tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
            grid.GestureRecognizers.Add(tap);

            var nameLabel = new Label
            {
                Margin = new Thickness(10, 0, 0, 0),
                FontSize = 18,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(nameLabel, 0);
            nameLabel.SetBinding(Label.TextProperty, new Binding("Name"));
            nameLabel.FontFamily = (string)FindResource("TitleBold");
            nameLabel.TextColor = Color.White;
            grid.Children.Add(nameLabel);

            var arrow = new Image
            {
                HeightRequest = 35,
                Rotation = 270
            };
            Grid.SetColumn(arrow, 1);
            arrow.SetValue(IconTintColorEffect.TintColorProperty, Color.White);
            // Rotating the down arrow by 270 degrees makes it point right.
            arrow.Source = (ImageSource)((IMarkupExtension)new ImageExtension { Source = "downarrow" }).ProvideValue(null);
            grid.Children.Add(arrow);

            return grid;
        }

        /// <summary>
        /// Application resources only; null means the key was found nowhere. A font kept per
        /// platform (OnPlatform) gives the running platform's name.
        /// </summary>
        private object FindResource(string key)
        {
            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out var appValue))
                return appValue is OnPlatform<string> onPlatform ? (string)onPlatform : appValue;
            return null;
        }
    }
}
