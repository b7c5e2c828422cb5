using Mobility.Controls;
using Mobility.Models.Flight;
using Mobility.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.PancakeView;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;
using PancakeView = Xamarin.Forms.PancakeView.PancakeView;

namespace Mobility.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FlightScheduleView : ContentPage
    {
        ContentView content = new ContentView();

        /// <summary>
        /// Each call returns a new Binding, because one Binding instance cannot be applied to more
        /// than one bindable object.
        /// </summary>
        static Binding PassengerNameBinding() =>
            new Binding(nameof(flightpassangerdetail.clientNameAsOnPP));

        static Binding SeatNoVisibleBinding() =>
            new Binding(nameof(flightpassangerdetail.isSeatNoVisible));

        static Binding SeatNoBinding() =>
            new Binding(nameof(flightpassangerdetail.seatNo));

        static Binding TicketNumberVisibleBinding() =>
            new Binding(nameof(flightpassangerdetail.isTicketNumberVisible));

        static Binding TicketNumberBinding() =>
            new Binding(nameof(flightpassangerdetail.eTicketNo));

        /// <summary>
        /// Page-level resources win over application resources; a key missing from both throws
        /// KeyNotFoundException from the application dictionary.
        /// </summary>
        Style GetStyle(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return (Style)value;
            return (Style)Application.Current.Resources[key];
        }

        DataTemplate PassengerHeaderTemplate() => new DataTemplate(() =>
        {
            var nameLabel = new Label
            {
                Style = GetStyle("PasngrName")
            };
            // The "." path binds to the whole BindingContext, so each header item is expected to
            // be the name string itself rather than a passenger object.
            nameLabel.SetBinding(Label.TextProperty, ".");

            var frame = new PancakeView
            {
                Margin = new Thickness(15, 5),
                Shadow = ((IMarkupExtension<DropShadow>)new ShadowMarkupExtension { BlurRadius = 2f }).ProvideValue(null),
                Style = GetStyle("PasngrHeadFrame"),
                VerticalOptions = LayoutOptions.Center,
                Content = nameLabel
            };

            // The template builds fresh views on every call, so no control is shared between
            // headers.
            return new ContentView { Content = frame };
        });
    }
}
