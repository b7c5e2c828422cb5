/*
 * Shows a document image in a popup and lets the user close it or delete that document. The delete
 * handler sends the stored sequence number and title, plus account, booking, quote and itinerary
 * values read from settings. A confirmed, successful delete raises DeleteCallbackEvent with
 * "Refresh". Every popup is then closed, whether or not the user confirmed.
 */
using System;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Essentials;
using Xamarin.Forms;
using Mobility.Services.CallApiService;
using Mobility.Settings;

namespace Mobility.Views
{
	public partial class DocumentViewDialog 
	{
        readonly int seqNo;
        readonly IApiService apiService;
        private string _title;
        public DocumentViewDialog (int seqNo, IApiService apiService, string imgurl , string documentTitle)
		{
			InitializeComponent ();

            // AspectFit scales the whole image to fit inside the view without cropping it.
            imageview.Aspect= Aspect.AspectFit;
            imageview.Source = imgurl;
            this.seqNo = seqNo;
            this.apiService = apiService;
            _title = documentTitle;
        }
        #region Callbacks
        public event EventHandler<object> CallbackEvent;
        void InvokeCallback(object data)
        {
            CallbackEvent?.Invoke(this, data);
        }
        #endregion
        #region Callbacks
        public event EventHandler<string> DeleteCallbackEvent;
        void InvokeDeleteCallback(string data)
        {
            DeleteCallbackEvent?.Invoke(this, data);
        }
        #endregion
        void Close_Dialog(object sender, EventArgs e)
        {
            // Pops only the topmost popup, unlike the delete path.
            Application.Current.MainPage.Navigation.PopPopupAsync(true);
        }
        async void Delete_Document(object sender, EventArgs e)
        {
            try
            {
               ISettingsService settingService = new SettingsService();
                // DisplayAlert returns true for "Yes"; on "No" no API call is made.
                var result = await DisplayAlert("Do you want to delete document", "Please Confirm", "Yes","No");
                if (result)
                {
                    var deleteresult = await apiService.DeleteDocument(seqNo, settingService.Accountcode, settingService.BkgNo, settingService.QuoteNo, _title, settingService.ItineraryNo);
                    if (deleteresult)
                    {
                        InvokeDeleteCallback("Refresh");
                    }
                }
                // PopAllAsync empties the whole popup stack, not just this dialog.
                await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAllAsync(true);
            }
            catch (Exception)
            {

            }

        }
    }
}
