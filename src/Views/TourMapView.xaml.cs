/*
 * Shows the stops of the current itinerary as pins on a map and lets the user open a tapped stop
 * in an external maps app. Each time the page appears, it reads the cached itinerary and
 * accommodation lists for the current itinerary number. It then rebuilds the map's Pins and
 * CustomPins on the main thread and fits the visible region to the pins' bounding box. It also
 * attaches the info-window tap handler. Failures at each stage are sent to Crashes rather than
 * thrown.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Mobility.Custom;
using Mobility.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;
using Mobility.Settings;
using System;
using Mobility.ViewModels.Base;
using Microsoft.AppCenter.Crashes;
using Microsoft.AppCenter.Analytics;
using Akavache;
using Mobility.Models.ItineraryPrice;
using System.Runtime;
using Mobility.Models.Accomodation;
using System.Reactive.Linq;

namespace Mobility.Views
{
    public partial class TourMapView
    {
        /// <summary>
        /// Bounding box of the current pins, recomputed in AdjustMapView each time the map is
        /// fitted.
        /// </summary>
        double lowestLat;
        double highestLat;
        double lowestLong;
        double highestLong;
        readonly TourMapViewModel vm;
        /// <summary>
        /// Starts as the view model's PinsCollection and is replaced by TripMaps.Pins whenever
        /// AdjustMapView runs.
        /// </summary>
        IList<Pin> PinCollection;
        readonly ISettingsService SettingsService;
        /// <summary>
        /// Any failure while resolving services is tracked rather than thrown, so the page is still
        /// constructed; the fields it could not set stay null.
        /// </summary>
        public TourMapView()
        {
            try
            {
                InitializeComponent();
                vm = ViewModelLocator.Resolve<TourMapViewModel>();
                BindingContext = vm;
                SettingsService = ViewModelLocator.Resolve<ISettingsService>();
                PinCollection = vm.PinsCollection;
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
            }
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Runs on each appearance; the pins are cleared before they are added again.
            LoadDataFromLocalDB();

            // Logs the account code, booking number and last name from settings with every
            // appearance of the map.
            Analytics.TrackEvent("Tour Map", new Dictionary<string, string> {
                { "Account Code",SettingsService.Accountcode},{ "Booking number", SettingsService.BkgNo.ToString() }, { "Last name", SettingsService.LoginLastName } });
        }
        /// <summary>
        /// Because this is async void, OnAppearing returns before the pins are loaded, and all
        /// exceptions have to be caught inside.
        /// </summary>
        async void LoadDataFromLocalDB()
        {
            try
            {
                // The cache key joins "Itinerary" and the itinerary number, so itinerary 42 is
                // read from "Itinerary42". If nothing is cached, the map keeps whatever pins it
                // already had.
                var itineraryList = await App.cache.GetObject<List<ListObject>>("Itinerary" + SettingsService.ItineraryNo);
                if (itineraryList != null)
                {
                    // A missing stay list is allowed; the image lookup below then yields null.
                    var stayResponse = await App.cache.GetObject<List<AccommodationDetail>>("stay" + SettingsService.ItineraryNo);
                    // After the awaits, the code may not be running on the UI thread, so the map's
                    // collections are changed on the main thread.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        try
                        {
                            // Both collections are cleared together so that each Pin keeps exactly
                            // one matching CustomPin.
                            TripMaps.Pins.Clear();
                            TripMaps.CustomPins.Clear();
                            foreach (var item in itineraryList)
                            {
                                List<DayWiseItinerary> daywise = item.dayWiseItinerary;
                                // An entry with no day-wise items is skipped.
                                if (daywise == null || daywise.Count == 0)
                                    continue;
                                foreach (DayWiseItinerary daywiseitem in daywise)
                                {
                                    // A zero in either coordinate counts as "no location", so a
                                    // stop lying exactly on the equator or the prime meridian is
                                    // also left off the map.
                                    if (daywiseitem.latitude != 0 && daywiseitem.longitude != 0)
                                    {
                                        var pin = new Pin()
                                        {
                                            Label = daywiseitem.cpntName.ToString(),
                                            Type = PinType.Place,
                                            Position = new Position(daywiseitem.latitude, daywiseitem.longitude),
                                            Rotation = 0f,
                                            Address = daywiseitem.cpnt_Type_Desc,
                                            Flat = false
                                        };
                                        TripMaps.Pins.Add(pin);
                                        /*Writing a CustomPin here*/

                                        var custompin = new CustomPin();
                                        custompin.Pin = pin;
                                        // The image comes from the first accommodation whose
                                        // cpntName equals the stop's. It is null when no stay
                                        // matches.
                                        custompin.Image = stayResponse?.FirstOrDefault(x => x.cpntName == daywiseitem.cpntName)?.imagePath;
                                        custompin.Position = pin.Position;
                                        TripMaps.CustomPins.Add(custompin);
                                    }
                                }
                            }

                            // Min and Max in AdjustMapView would throw on an empty list, so the
                            // map is only fitted when at least one pin exists.
                            if (TripMaps.Pins?.Count > 0)
                            {
                                AdjustMapView();
                                // Removing the handler before adding it stops repeated appearances
                                // from stacking handlers, which would open the maps app more than
                                // once per tap.
                                TripMaps.InfoWindowClicked -= TripMaps_InfoWindowClicked;
                                TripMaps.InfoWindowClicked += TripMaps_InfoWindowClicked;
                            }
                        }
                        catch (Exception ex)
                        {
                            Crashes.TrackError(ex);
                        }
                    });
                }
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
            }


        }
        /// <summary>
        /// On iOS, the user is asked to choose only if the Google Maps scheme can be opened. Cancel
        /// stops the handler. Any other answer, including Apple Maps, falls through to the platform
        /// map launch below.
        /// </summary>
        async void TripMaps_InfoWindowClicked(object sender, InfoWindowClickedEventArgs e)
        {
            try
            {
                if (Device.RuntimePlatform == "iOS")
                {
                    bool supportsUri = await Xamarin.Essentials.Launcher.CanOpenAsync("comgooglemaps://");
                    if (supportsUri)
                    {
                        var option = await Xamarin.Forms.Application.Current.MainPage.DisplayActionSheet(
                                                "Choose application",
                                                "Cancel",
                                                null,
                                                "Apple Maps", "Google Maps");
                        if (option == "Google Maps")
                        {
                            // The coordinates are written culture-invariant and the label escaped,
                            // so a comma decimal separator or a symbol cannot change the query.
                            await Xamarin.Essentials.Launcher.OpenAsync("comgooglemaps://?q=" + e.Pin.Position.Latitude.ToString(CultureInfo.InvariantCulture) + "," + e.Pin.Position.Longitude.ToString(CultureInfo.InvariantCulture) + "(" + Uri.EscapeDataString(e.Pin.Label) + ")");
                            return;
                        }
                        else if (option == "Cancel")
                        { return; }
                    }
                    // The Xamarin.Essentials map launch opens the platform's default maps app at
                    // the pin, with the pin label as the place name.
                    var location = new Xamarin.Essentials.Location(e.Pin.Position.Latitude, e.Pin.Position.Longitude);
                    var options = new Xamarin.Essentials.MapLaunchOptions { Name = e.Pin.Label };
                    await Xamarin.Essentials.Map.OpenAsync(location, options);
                }
                else
                {
                    // Non-iOS platforms get a geo: URI with the escaped label as the search query.
                    await Xamarin.Essentials.Launcher.OpenAsync("geo:" + e.Pin.Position.Latitude.ToString(CultureInfo.InvariantCulture) + "," + e.Pin.Position.Longitude.ToString(CultureInfo.InvariantCulture) + "?q=" + Uri.EscapeDataString(e.Pin.Label));
                }
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
            }

        }
        /// <summary>
        /// Centres the map on the middle of the pins' bounding box and sets the zoom from the size
        /// of that box.
        /// </summary>
        private void AdjustMapView()
        {
            try
            {
                PinCollection = TripMaps.Pins;
                // Sort Pin List on Lat / Lon 
                lowestLat = PinCollection.Min(x => x.Position.Latitude);
                highestLat = PinCollection.Max(x => x.Position.Latitude);
                lowestLong = PinCollection.Min(x => x.Position.Longitude);
                highestLong = PinCollection.Max(x => x.Position.Longitude);
                //center of map
                double midlat = (lowestLat + highestLat) / 2;
                double midLong = (lowestLong + highestLong) / 2;
                Position centerofMap = new Position(midlat, midLong);
                //optionnal : get distance between the two, so we double-check that the map will cover all pins
                Xamarin.Essentials.Location locationMin = new Xamarin.Essentials.Location(lowestLat, lowestLong);
                Xamarin.Essentials.Location locationMax = new Xamarin.Essentials.Location(highestLat, highestLong);
                // The full corner-to-corner distance is used as the radius, although the centre is
                // only half that distance from each corner. For example, corners 100 km apart give
                // a 100 km radius around a point 50 km from each corner, which leaves a margin. A
                // single pin gives a radius of 0.
                double kms = Xamarin.Essentials.Location.CalculateDistance(locationMin, locationMax, Xamarin.Essentials.DistanceUnits.Kilometers);
                Distance mapRadius = Distance.FromKilometers(kms);
                TripMaps.MoveToRegion(MapSpan.FromCenterAndRadius(centerofMap, mapRadius));
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
            }
        }
    }
}
