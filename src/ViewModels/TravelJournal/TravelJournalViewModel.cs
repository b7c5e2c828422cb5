/*
 * Lists one journal entry per trip day and fills the entries with what the server has saved. The
 * constructor builds TotalDays empty entries. InitializeAsync then fetches the saved days for the
 * itinerary and copies each one's note and files onto the matching entry. Choosing a day opens the
 * day editor with a deep copy, so edits there change nothing here until the reload that follows a
 * save.
 */
using Acr.UserDialogs;
using Microsoft.AppCenter.Crashes;
using Mobility.Models.TravelJournal;
using Mobility.ViewModels.Base;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Mobility.ViewModels.TravelJournal
{
    public class TravelJournalViewModel : ViewModelBase
    {
        public ObservableCollection<TravelJournalModel> TravelJournal
        {
            get => _TravelJournal;
            set
            {
                _TravelJournal = value;
                OnPropertyChanged("TravelJournal");
            }
        }
        public Command DayCommand
        {
            get => new Command<TravelJournalModel>(OnDayCommand);
        }
        private ObservableCollection<TravelJournalModel> _TravelJournal = new ObservableCollection<TravelJournalModel>();
        public TravelJournalViewModel()
        {
            // With TotalDays 3 this creates DayNo 1, 2 and 3, each carrying the current account
            // code and itinerary number.
            for (int i = 0; i < SettingsService.TotalDays; i++)
            {
                this.TravelJournal.Add(new TravelJournalModel
                {
                    AccountCode = SettingsService.Accountcode,
                    DayNo = i + 1,
                    ItineraryNo = SettingsService.ItineraryNo,
                });
            }
        }
        public override void InitializeAsync(object navigationData)
        {
            // The navigation data is ignored. The day editor calls this with null after a save to
            // trigger a reload.
            LoadTravelJournal();
        }
        private async void LoadTravelJournal()
        {
            // The loading dialog is disposed when the using block ends, including on the early
            // return.
            using (UserDialogs.Instance.Loading("Loading Travel Journal"))
            {
                var savedDays = await GetTravelJournal(SettingsService.ItineraryNo);
                // A failed or empty fetch leaves the entries as they are.
                if (savedDays == null || savedDays.Count == 0)
                    return;
                foreach (var item in savedDays)
                {
                    // A server day number outside 1 to TotalDays finds no slot and is skipped.
                    var dayJournal = TravelJournal.FirstOrDefault(x => x.DayNo == item.DayNo);
                    if (dayJournal == null)
                        continue;
                    dayJournal.Note = item.Note;
                    // Entries are updated in place, and the collection itself is not replaced.
                    dayJournal.Files = item.Files;
                }
            }
        }

        /// <summary>
        /// Returns the server's list on success. On an unsuccessful response, a null response or an
        /// exception it returns an empty collection instead.
        /// </summary>
        private async Task<ObservableCollection<TravelJournalModel>> GetTravelJournal(string itineraryNo)
        {
            try
            {
                var response = await ApiService.GetTravelJournal(itineraryNo);
                if (response != null && response.Result)
                    return response.ListObject;
                else
                    return new ObservableCollection<TravelJournalModel>();

            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex, new Dictionary<string, string>
                {
                    {"Account Code",SettingsService.Accountcode },
                    {"Booking number", SettingsService.BkgNo.ToString()},
                    {"Last name", SettingsService.LoginLastName}
                });
                return new ObservableCollection<TravelJournalModel>();
            }
        }

        private async void OnDayCommand(TravelJournalModel travelJournal)
        {
            // Pass a deep copy made by a JSON round trip
            var data = JsonConvert.DeserializeObject<TravelJournalModel>(JsonConvert.SerializeObject(travelJournal));
            // The editor receives only the copy, never the entry held in this list.
            await NavigationService.NavigateToAsync<DayTravelJournalViewModel>(data);
        }
    }
}
