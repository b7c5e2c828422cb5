using Xamarin.Forms;
using Mobility.ViewModels;

namespace Mobility.Views
{
    public partial class PassengerDetailsView : ContentPage
    {
        private void BuildLayout()
        {
            var summary = new StackLayout();
            summary.Children.Add(CreateSummaryLabel("BookingSummary.Itineraryname"));
            summary.Children.Add(CreateSummaryLabel("BookingSummary.Bookingno"));
            summary.Children.Add(CreateSummaryLabel("BookingSummary.Destination"));
            summary.Children.Add(CreateSummaryLabel("BookingSummary.Departuredate"));
            summary.Children.Add(CreateSummaryLabel("BookingSummary.Consultantname"));
            summary.Children.Add(CreateSummaryLabel("BookingSummary.Quoteno"));
            summary.Children.Add(CreateSummaryLabel("BookingSummary.Duration"));

            var addPassengerButton = new Button();
            addPassengerButton.SetBinding(Button.CommandProperty, nameof(PassengerDetailsViewModel.AddPassangerCommand));

            // BindableLayout.ItemsSource only fills this layout with child views when an
            // ItemTemplate or ItemTemplateSelector is also set on it; binding the source alone
            // creates no passenger rows.
            passangers = new StackLayout();
            passangers.SetBinding(BindableLayout.ItemsSourceProperty, nameof(PassengerDetailsViewModel.BookingClients));

            var nextButton = new Button();
            nextButton.SetBinding(Button.CommandProperty, nameof(PassengerDetailsViewModel.NextCommand));

            var content = new StackLayout();
            content.Children.Add(summary);
            content.Children.Add(addPassengerButton);
            content.Children.Add(passangers);
            content.Children.Add(nextButton);

            // The page content is wrapped in a ScrollView so long passenger lists stay reachable.
            Content = new ScrollView { Content = content };
        }

        /// <summary>
        /// The path is resolved against the inherited BindingContext, so a dotted path such as
        /// "BookingSummary.Destination" shows empty text while BookingSummary is null and updates
        /// once it is set.
        /// </summary>
        private static Label CreateSummaryLabel(string path)
        {
            var label = new Label();
            label.SetBinding(Label.TextProperty, path);
            return label;
        }
    }
}
