/*
 * Builds the flight details section in code as two stacked sections of text labels, one for live
 * data and one for offline data. Each section's visibility is bound to its own view-model flag.
 * Each label is bound by a path string, resolved against the binding context the page passes down
 * to its children.
 */
namespace Mobility.Views
{
    using Mobility.ViewModels;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FlightInfoView : ContentPage
    {
        /// <summary>
        /// Creates the flight details section bound to the <see cref="FlightInfoViewModel"/>.
        /// </summary>
        /// <returns>The flight details layout.</returns>
        private View CreateFlightDetailsLayout()
        {
            // This section shows only while IsLive is true, and all its labels read from under
            // ScheduleFlightInfo.
            var liveLayout = new StackLayout();
            liveLayout.SetBinding(VisualElement.IsVisibleProperty, nameof(FlightInfoViewModel.IsLive));

            #region Origin & Destination
            // The order of the Add calls is the on-screen order, top to bottom, so origin and
            // destination values alternate in pairs.
            liveLayout.Children.Add(this.CreateBoundLabel("ScheduleFlightInfo.origin.alternate_ident"));
            liveLayout.Children.Add(this.CreateBoundLabel("ScheduleFlightInfo.destination.alternate_ident"));

            liveLayout.Children.Add(this.CreateBoundLabel("ScheduleFlightInfo.origin.city"));
            liveLayout.Children.Add(this.CreateBoundLabel("ScheduleFlightInfo.destination.city"));

            liveLayout.Children.Add(this.CreateBoundLabel("ScheduleFlightInfo.origin.airport_name"));
            liveLayout.Children.Add(this.CreateBoundLabel("ScheduleFlightInfo.destination.airport_name"));

            // Day of week, date, time and time zone each get their own label. Nothing formats them
            // here, so each label shows its bound value converted to text.
            liveLayout.Children.Add(this.CreateBoundLabel("ScheduleFlightInfo.filed_departure_time.dow"));
            liveLayout.Children.Add(this.CreateBoundLabel("ScheduleFlightInfo.filed_arrival_time.dow"));

            liveLayout.Children.Add(this.CreateBoundLabel("ScheduleFlightInfo.filed_departure_time.date"));
            liveLayout.Children.Add(this.CreateBoundLabel("ScheduleFlightInfo.filed_arrival_time.date"));

            liveLayout.Children.Add(this.CreateBoundLabel("ScheduleFlightInfo.filed_departure_time.time"));
            liveLayout.Children.Add(this.CreateBoundLabel("ScheduleFlightInfo.filed_arrival_time.time"));

            liveLayout.Children.Add(this.CreateBoundLabel("ScheduleFlightInfo.filed_departure_time.tz"));
            liveLayout.Children.Add(this.CreateBoundLabel("ScheduleFlightInfo.filed_arrival_time.tz"));

            liveLayout.Children.Add(this.CreateBoundLabel("ScheduleFlightInfo.status_desc"));

            liveLayout.Children.Add(this.CreateBoundLabel("ScheduleFlightInfo.flight_desc"));

            liveLayout.Children.Add(this.CreateBoundLabel("ScheduleFlightInfo.full_aircrafttype"));

            liveLayout.Children.Add(this.CreateBoundLabel("ScheduleFlightInfo.tailnumber"));
            #endregion

            // This section is driven by IsOffline and reads from ScheduleFlight rather than
            // ScheduleFlightInfo.
            var offlineLayout = new StackLayout();
            offlineLayout.SetBinding(VisualElement.IsVisibleProperty, nameof(FlightInfoViewModel.IsOffline));

            offlineLayout.Children.Add(this.CreateBoundLabel("ScheduleFlight.flight_status"));
            offlineLayout.Children.Add(this.CreateBoundLabel("ScheduleFlight.Vehicle"));
            offlineLayout.Children.Add(this.CreateBoundLabel("ScheduleFlight.FrCityCode"));

            // The live section comes first. A section whose IsVisible is false takes no space in
            // the outer stack.
            var layout = new StackLayout();
            layout.Children.Add(liveLayout);
            layout.Children.Add(offlineLayout);
            return layout;
        }

        /// <summary>
        /// Creates a label whose text is bound to the given path.
        /// </summary>
        /// <param name="path">The binding path.</param>
        /// <returns>The bound label.</returns>
        private Label CreateBoundLabel(string path)
        {
            var label = new Label();
            // A wrong or mistyped path does not throw; the label simply stays empty, so each path
            // must match the view-model property names exactly, case included.
            label.SetBinding(Label.TextProperty, path);
            return label;
        }
    }
}
