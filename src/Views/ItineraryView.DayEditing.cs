/*
 * Handles the add-day and delete-day buttons of an itinerary list, plus a builder for the per-day
 * item template. Each handler reads the tapped row's ListObject from the button's
 * CommandParameter, refuses the action when the guard on its counts matches, asks the user to
 * confirm, then calls the view model and re-fetches the itinerary for that rvnID through
 * CoreMobileServer. The handlers share the page's Loader: it is switched on before the server call
 * and cleared in finally on every exit path. Failures are logged to App Center Analytics and
 * Crashes rather than rethrown.
 */
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Mobility.CoreMobileServices;
using Mobility.CustomControl.Controls;
using Mobility.Models;
using Mobility.Models.ItineraryPrice;
using Mobility.Services;
using Mobility.UWPAPI.CoreAPI;
using Mobility.ViewModels;
using Mobility.XFPopup.Controls;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Reactive.Linq;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.CommunityToolkit.UI.Views.Options;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mobility.Views
{
    public partial class ItineraryView : ContentPage
    {
        /// <summary>
        /// Deletes the tapped day after confirmation; as an async void event handler, its
        /// exceptions must be caught here or they would escape to the UI thread.
        /// </summary>
        public async void ItineraryDelete(object sender, EventArgs e)
        {
            try
            {
                // Blocks the delete when rvnID is positive and any one of the four counts is zero.
                // If sender is not an SfButton, or its parameter is not a ListObject, the cast
                // yields null and the resulting NullReferenceException lands in the catch below.
                if (((sender as SfButton).CommandParameter as ListObject).rvnID > 0 &&
                (((sender as SfButton).CommandParameter as ListObject).ActivityTotalCount == 0 ||
                ((sender as SfButton).CommandParameter as ListObject).AVCEventsCount == 0 ||
                ((sender as SfButton).CommandParameter as ListObject).HotelTotalCount == 0 ||
                ((sender as SfButton).CommandParameter as ListObject).TourManagerCount == 0))
                {
                    ToastServices.Show(AppResources.Itinerarycannotdeletealreadyconfirmedlistremains, AppResources.ShortDuration, AppResources.ToastCustomize_bgcolor, AppResources.ToastCustomize_txcolor, AppResources.ToastCustomize_FontSize);
                    return;
                }

                // DisplayAlert returns true only for the Yes button, so No leaves the itinerary
                // untouched and exits without showing the loader.
                var Isselected = await DisplayAlert(AppResources.Confirm, AppResources.Wantdeleteday, AppResources.Yes, AppResources.No);
                if (Isselected == true)
                {
                    Loader.IsLoading = true;
                    // Passes both goItinId and rvnID so the view model can identify the day and
                    // the itinerary it belongs to.
                    var _Response = await this._viewModel.DeleteDayItinerary(((sender as SfButton).CommandParameter as ListObject).goItinId, ((sender as SfButton).CommandParameter as ListObject).rvnID);
                    if (_Response.Statusautho)
                    {
                        // Refetching by rvnID only on success reloads the itinerary so the list
                        // reflects the removed day.
                        await CoreMobileServer.GetFilterItinerarybyrvnidAgent(((sender as SfButton).CommandParameter as ListObject).rvnID.ToString());
                    }
                    else
                    {
                        // On failure the server's own message is shown; the early return still
                        // runs finally, so the loader is hidden.
                        ToastServices.Show(_Response.StatusMessage, AppResources.ShortDuration, AppResources.ToastCustomize_bgcolor, AppResources.ToastCustomize_txcolor, AppResources.ToastCustomize_FontSize);
                        return;
                    }
                    Loader.IsLoading = false;
                }
            }
            catch (Exception ex)
            {
                // The event name carries the exception message so the failure can be told apart in
                // analytics, while TrackError records the full exception.
                Analytics.TrackEvent("Itinerarydetaillistdeletetapped - " + ex.Message);
                Crashes.TrackError(ex);
            }
            finally
            {
                Loader.IsLoading = false;
            }
        }
        /// <summary>
        /// Appends one day to the itinerary after confirmation, following the same guard, confirm,
        /// call and refresh sequence as ItineraryDelete.
        /// </summary>
        public async void ItineraryAdd(object sender, EventArgs e)
        {
            try
            {
                // Same guard as ItineraryDelete, with a different toast text.
                if (((sender as SfButton).CommandParameter as ListObject).rvnID > 0 &&
                (((sender as SfButton).CommandParameter as ListObject).ActivityTotalCount == 0 ||
                ((sender as SfButton).CommandParameter as ListObject).AVCEventsCount == 0 ||
                ((sender as SfButton).CommandParameter as ListObject).HotelTotalCount == 0 ||
                ((sender as SfButton).CommandParameter as ListObject).TourManagerCount == 0))
                {
                    ToastServices.Show(AppResources.ItineraryCannotaddalreadyconfirmedlistremains, AppResources.ShortDuration, AppResources.ToastCustomize_bgcolor, AppResources.ToastCustomize_txcolor, AppResources.ToastCustomize_FontSize);
                    return;
                }

                var Isselected = await DisplayAlert(AppResources.Confirm, AppResources.Wantadddayinitinerary, AppResources.Yes, AppResources.No);
                if (Isselected == true)
                {
                    Loader.IsLoading = true;
                    // Start and end day are both one past the current total, so a 5-day itinerary
                    // asks for day 6 to day 6, a single new day at the end.
                    int srttotal = this._viewModel.TotalNumberOfDays + 1;
                    int endtotal = this._viewModel.TotalNumberOfDays + 1;

                    // Daywisestatus "Date" selects this branch; any other value, including null,
                    // takes the else branch.
                    if (((sender as SfButton).CommandParameter as ListObject).Daywisestatus == "Date")
                    {
#pragma warning disable CS0618 // Type or member is obsolete
                        var _Response = await this._viewModel.AddDayItinerary(((sender as SfButton).CommandParameter as ListObject).rvnID, srttotal, endtotal, ((sender as SfButton).CommandParameter as ListObject).TripStatus);
#pragma warning restore CS0618 // Type or member is obsolete
                        if (_Response.Statusautho)
                        {
                            // The whole response is saved as JSON under the
                            // AddDayItineraryResponse key so other code can read the result of the
                            // last add.
                            Storage.SetValue(AppResources.AddDayItineraryResponse, JsonConvert.SerializeObject(_Response));
                            await CoreMobileServer.GetFilterItinerarybyrvnidAgent(((sender as SfButton).CommandParameter as ListObject).rvnID.ToString());
                        }
                        else
                        {
                            ToastServices.Show(_Response.StatusMessage, AppResources.ShortDuration, AppResources.ToastCustomize_bgcolor, AppResources.ToastCustomize_txcolor, AppResources.ToastCustomize_FontSize);
                            return;
                        }
                    }
                    else
                    {
#pragma warning disable CS0618 // Type or member is obsolete
                        var _Response = await this._viewModel.AddDayItinerary(((sender as SfButton).CommandParameter as ListObject).rvnID, srttotal, endtotal, ((sender as SfButton).CommandParameter as ListObject).TripStatus);
#pragma warning restore CS0618 // Type or member is obsolete
                        if (_Response.Statusautho)
                        {
                            Storage.SetValue(AppResources.AddDayItineraryResponse, JsonConvert.SerializeObject(_Response));
                            await CoreMobileServer.GetFilterItinerarybyrvnidAgent(((sender as SfButton).CommandParameter as ListObject).rvnID.ToString());
                        }
                        else
                        {
                            ToastServices.Show(_Response.StatusMessage, AppResources.ShortDuration, AppResources.ToastCustomize_bgcolor, AppResources.ToastCustomize_txcolor, AppResources.ToastCustomize_FontSize);
                            return;
                        }
                    }
                    Loader.IsLoading = false;
                }
            }
            catch (Exception ex)
            {
                // The analytics event name differs from the delete handler's, which keeps the two
                // failures separate in tracking.
                Analytics.TrackEvent("Itineraryadddaysdetaillistdeletetapped - " + ex.Message);
                Crashes.TrackError(ex);
            }
            finally
            {
                // Runs after the early returns and after exceptions as well, so the loader never
                // stays on.
                Loader.IsLoading = false;
            }
        }

        private void _collectionView_ItemAppearing(object sender, Xamarin.Forms.ItemVisibilityEventArgs e)
        {

        }

        /// <summary>
        /// Builds the item template for the day list; the factory lambda runs once per realised
        /// item, so every row gets its own controls bound to its ListObject.
        /// </summary>
        private DataTemplate CreateDayItemTemplate()
        {
            return new DataTemplate(() =>
            {
                var dayNoLabel = new Label();
                dayNoLabel.SetBinding(Label.TextProperty, nameof(ListObject.dayNo));

                var fromDateLabel = new Label();
                fromDateLabel.SetBinding(Label.TextProperty, nameof(ListObject.BriefItinFromDate), BindingMode.OneWay);

                var dayTitleLabel = new Label();
                dayTitleLabel.SetBinding(Label.TextProperty, nameof(ListObject.dayTitle));

                var briefItineraryList = new CollectionView();
                // A nested CollectionView shows the day's brief-itinerary entries from
                // filterBriefItinerary.
                briefItineraryList.SetBinding(ItemsView.ItemsSourceProperty, nameof(ListObject.filterBriefItinerary), BindingMode.OneWay);

                // The three layouts have their visibility bound to separate ListObject flags,
                // letting each row show whichever of them its data switches on.
                var firstLayout = new StackLayout();
                firstLayout.SetBinding(VisualElement.IsVisibleProperty, nameof(ListObject.FirstVisibility));

                var remainLayout = new StackLayout();
                remainLayout.SetBinding(VisualElement.IsVisibleProperty, nameof(ListObject.RemainVisibility));

                var lastLayout = new StackLayout();
                lastLayout.SetBinding(VisualElement.IsVisibleProperty, nameof(ListObject.LastVisibility));

                // Children stack in this order: day number, from date, title, brief itinerary
                // list, then the three visibility-bound layouts.
                return new StackLayout
                {
                    Children =
                    {
                        dayNoLabel,
                        fromDateLabel,
                        dayTitleLabel,
                        briefItineraryList,
                        firstLayout,
                        remainLayout,
                        lastLayout
                    }
                };
            });
        }
    }
}
