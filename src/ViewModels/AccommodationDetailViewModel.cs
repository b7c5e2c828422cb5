/*
 * Backs the detail page for one accommodation, which arrives as navigation data. InitializeAsync
 * stores that AccommodationDetail and builds the gallery and facility lists from it. When the stay
 * has no gallery, a single image made from the stay's own imagePath is used instead.
 * LoadAccomFacilityAsync can later replace FacilityItems from the Akavache cache or from the API
 * through GetStayFacilityAsync. That fetch reads CurrentAccomadationItem, so InitializeAsync has
 * to run first. Errors are reported to App Center, tagged with the account code, booking number
 * and last name.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Mobility.Extensions;
using Mobility.Models;
using Mobility.Models.Accomodation;
using Mobility.Services.CallApiService;
using Microsoft.AppCenter.Crashes;
using Microsoft.AppCenter.Analytics;
using Mobility.ViewModels.Base;
using Xamarin.Forms;
using Akavache;

namespace Mobility.ViewModels
{
    public class AccommodationDetailViewModel : ViewModelBase
    {
        public string ClientCode => TravellerAppConfig.Instance.ImageSufixName;
        /// <summary>
        /// Keeps a 3:2 image box: a screen width of 360 gives a height of 240.
        /// </summary>
        public double ImageHeight => App.ScreenWidth/1.5;
        private AccommodationDetail _currentAccomadationItem;
        public AccommodationDetail CurrentAccomadationItem {
            get => _currentAccomadationItem;
            set {
                if(value == _currentAccomadationItem) return;
                _currentAccomadationItem = value;
                OnPropertyChanged(nameof(CurrentAccomadationItem));
            }
        }
        
        private ObservableCollection<GalleryDetail> _accomImages;
        public ObservableCollection<GalleryDetail> AccomImages {
            get => _accomImages;
            // Unlike the other setters, this one raises the change notification even when the same
            // collection is assigned again.
            set {
                _accomImages = value;
                OnPropertyChanged(nameof(AccomImages));
            }
        }
        
        private ObservableCollection<FacilityDetail> _facilityItems;
        public ObservableCollection<FacilityDetail> FacilityItems {
            get => _facilityItems;
            set {
                if(value == _facilityItems) return;
                _facilityItems = value;
                OnPropertyChanged(nameof(FacilityItems));
            }
        }
        
        private bool _item1;
        public bool Item1 {
            get => _item1;
            set {
                if(value == _item1) return;
                _item1 = value;
                OnPropertyChanged(nameof(Item1));
            }
        }
        
        private bool _item2;
        public bool Item2 {
            get => _item2;
            set {
                if(value == _item2) return;
                _item2 = value;
                OnPropertyChanged(nameof(Item2));
            }
        }
        
        private bool _item3;
        public bool Item3 {
            get => _item3;
            set {
                if(value == _item3) return;
                _item3 = value;
                OnPropertyChanged(nameof(Item3));
            }
        }
        
        private bool _item4;
        public bool Item4 {
            get => _item4;
            set {
                if(value == _item4) return;
                _item4 = value;
                OnPropertyChanged(nameof(Item4));
            }
        }
        
        private bool _item5;
        public bool Item5 {
            get => _item5;
            set {
                if(value == _item5) return;
                _item5 = value;
                OnPropertyChanged(nameof(Item5));
            }
        }
        
        /// <summary>
        /// Backing store declared as a private auto-property rather than a field; InitializeAsync
        /// sets it from whether the stay has ComponentText.
        /// </summary>
        private bool _IsComponentVisible { get; set; }
        
        public bool IsComponentVisible {
            get => _IsComponentVisible;
            set {
                _IsComponentVisible = value;
                OnPropertyChanged(nameof(IsComponentVisible));                
            }
        }
        
        private string _index;
        public string index 
        { 
            get => _index; 
            set 
            { 
                if (value == _index) return; 
                _index = value; 
                OnPropertyChanged(nameof(index)); 
            } 
        }
        
        private bool _facilityVisibility;
        public bool FacilityVisibility {
            get => _facilityVisibility;
            set {
                if(value == _facilityVisibility) return;
                _facilityVisibility = value;
                OnPropertyChanged(nameof(FacilityVisibility));
            }
        }
        
        private int _selectedImgIndex;
        public int SelectedImgIndex
        {
            get => _selectedImgIndex;
            set
            {
                if (value == _selectedImgIndex) return;
                _selectedImgIndex = value;
                OnPropertyChanged(nameof(SelectedImgIndex));
                // Marks the entry at the new index in Stay_Gallery, not AccomImages, as selected.
                // ElementAt throws when Stay_Gallery is null or has no element at that index, and
                // entries marked earlier keep their flag.
                CurrentAccomadationItem.Stay_Gallery.ElementAt(value).IsSelected = true;

            }
        }
        
        public AccommodationDetailViewModel(IApiService apiService)
        {

            // Only Item1 starts true; Item2 to Item5 keep the default false.
            Item1 = true;
        }
        
        #region Method
        
        public override void InitializeAsync(object navigationData)
        {
            // The analytics event is sent before the navigation data is read, so it is logged even
            // when setup fails below.
            Analytics.TrackEvent("Detail Accommodation", new Dictionary<string, string>()
            {
                {"Account Code", SettingsService.Accountcode},
                {"Booking number", SettingsService.BkgNo.ToString()},
                {"Last name", SettingsService.LoginLastName}
            });
            
            try
            {
                // A non-AccommodationDetail argument throws here; a null one passes the cast and
                // fails on the next line. Both cases end in the catch below and leave the earlier
                // property values in place.
                CurrentAccomadationItem = (AccommodationDetail)navigationData;
                IsComponentVisible = !string.IsNullOrEmpty(CurrentAccomadationItem.ComponentText);

                // Builds a single-item gallery from the stay's main image so the image view always
                // has something to show.
                if(CurrentAccomadationItem.Stay_Gallery == null || !(CurrentAccomadationItem.Stay_Gallery.Count > 0))
                {
                    

                    AccomImages = new ObservableCollection<GalleryDetail>()
                    {
                            new GalleryDetail()
                            {
                                imagePath = CurrentAccomadationItem.imagePath
                            }
                    };

                }else
                {
                    AccomImages = CurrentAccomadationItem.Stay_Gallery.ToObservableCollection();
                }


                // With no facilities, the section is hidden and FacilityItems keeps whatever it
                // held before.
                if (CurrentAccomadationItem.Stay_Facility == null || !(CurrentAccomadationItem.Stay_Facility.Count > 0))
                {
                    FacilityVisibility = false;
                }else
                { 
                    FacilityItems = CurrentAccomadationItem.Stay_Facility.ToObservableCollection();
                    FacilityVisibility = true;
                }

            }catch(Exception ex)
            {
                Crashes.TrackError(ex, new Dictionary<string, string>()
                {
                    {"Account Code", SettingsService.Accountcode},
                    {"Booking number", SettingsService.BkgNo.ToString()},
                    {"Last name", SettingsService.LoginLastName}
                });
            }
        }
        
        public async Task LoadAccomFacilityAsync()
        {
            try
            {
                var cache = App.cache;

                // The busy flag is raised through the main thread, as the view binds to it.
                Device.BeginInvokeOnMainThread(() => { IsBusy = true; });
                {
                    var netConnected = await CheckNetwork.NetConnectedAsync();
                    if (!netConnected)
                    {
                        cache.GetObject<AccomadationModel>("Facility")
                            .Subscribe(response => {   });

                    }
                    else
                    {
                        // The fetch predicate always returns true, so the API is called even when
                        // a cached entry exists. The subscriber can then run twice: once with the
                        // cached Facility and once with the fetched one, and the second replaces
                        // the first.
                        cache.GetAndFetchLatest("Facility", async () => await GetStayFacilityAsync(), offset =>
                        {
                            return true;
                        })
                            .Subscribe(response =>
                            {
                                // A null or failed result only clears IsBusy.
                                if (response == null || !response.Result)
                                {
                                    Device.BeginInvokeOnMainThread(() => { IsBusy = false; });
                                    return;
                                }
                                if (response.Result)
                                {

                                    FacilityItems = response.listObject.ToObservableCollection();
                                    // A successful but empty result hides the facility section
                                    // again.
                                    FacilityVisibility = FacilityItems.Count() > 0;

                                    Device.BeginInvokeOnMainThread(() => { IsBusy = false; });
                                }
                            });
                    }
                }
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex, new Dictionary<string, string>()
                {
                    {"Account Code", SettingsService.Accountcode},
                    {"Booking number", SettingsService.BkgNo.ToString()},
                    {"Last name", SettingsService.LoginLastName}
                });
            }
        }

        /// <summary>
        /// Looks up facilities by the current stay's cpntCode. Calling this before InitializeAsync
        /// has set CurrentAccomadationItem throws a NullReferenceException.
        /// </summary>
        private async Task<Facility> GetStayFacilityAsync()
        {
            return await ApiService.GetHotelFacilityAsync(CurrentAccomadationItem.cpntCode);
        }
        
        #endregion
    }
}
