/*
 * Shows one itinerary entry at a time from the cached list and lets the user step to the previous
 * or next entry. InitializeAsync takes a day number as navigation data, reads the list of
 * ListObject entries from the Akavache cache and fills every bound property for the entry with
 * that day number. GetNextDetail and GetPreviousDetail then move the shared position cindex
 * through the list kept in ItinInBreif and refill the same properties. An entry can cover several
 * days: its label runs from its own dayNo to one less than the next entry's dayNo, so day 3
 * followed by day 6 reads "3 - 5". Both navigation methods rely on InitializeAsync having filled
 * ItinInBreif, MaxDay and Maxindex first.
 */
using Akavache;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Mobility.Extensions;
using Mobility.Models.ItineraryPrice;
using Mobility.ViewModels.Base;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Mobility.ViewModels
{
    /// <summary>
    /// Bound to the day screen. The position fields cindex, pindex, nindex and Maxindex index into
    /// ItinInBreif; they are positions in the list, not day numbers.
    /// </summary>
    public class ItineraryDayWIseViewModel : ViewModelBase
    {
        // Properties
        private ObservableCollection<DayWiseItinerary> _itineraryDetailsSelectedItem = new ObservableCollection<DayWiseItinerary>();

        /// <summary>
        /// Builds a new Command around GetNextDetail on every read, with no CanExecute check; the
        /// button's visibility is driven by ShowNextNavigation.
        /// </summary>
        public ICommand GetNextCommand
        {
            get
            {
                return new Command(this.GetNextDetail);
            }
        }
        public ICommand GetPreviousCommand
        {
            get
            {
                return new Command(this.GetPreviousDetail);
            }
        }
        /// <summary>
        /// Read from the app configuration on each get, and never raises PropertyChanged.
        /// </summary>
        public string ClientCode
        {
            get
            {
                return TravellerAppConfig.Instance.ImageSufixName;
            }
        }
        private ObservableCollection<ListObject> _itinInBrief;
        /// <summary>
        /// The whole cached list for the itinerary, in cache order. Every index field refers to a
        /// position in this collection, and it is reused by both navigation methods without reading
        /// the cache again.
        /// </summary>
        private ObservableCollection<ListObject> ItinInBreif
        {
            get
            {
                return _itinInBrief;
            }

            set
            {
                if (value == _itinInBrief)
                {
                    return;
                }

                _itinInBrief = value;
                OnPropertyChanged(nameof(ItinInBreif));
            }
        }
        /// <summary>
        /// Change-guarded: assigning the value it already holds raises no notification.
        /// </summary>
        public bool IsLast
        {
            get
            {
                return _isLast;
            }

            set
            {
                if (value == _isLast)
                {
                    return;
                }

                _isLast = value;
                OnPropertyChanged();

            }
        }



        public ObservableCollection<DayWiseItinerary> ItineraryDetailsItems
        {
            get
            {
                return _itineraryDetailsItems;
            }

            set
            {
                _itineraryDetailsItems = value;
                OnPropertyChanged(nameof(ItineraryDetailsItems));
            }
        }

        /// <summary>
        /// Activities of the entry on screen. The navigation methods set it to null first and then
        /// to a fresh collection, so bindings see two changes per step.
        /// </summary>
        public ObservableCollection<DayWiseItinerary> ItineraryDetailsSelectedItem
        {
            get
            {
                return _itineraryDetailsSelectedItem;
            }

            set
            {
                _itineraryDetailsSelectedItem = value;
                OnPropertyChanged(nameof(ItineraryDetailsSelectedItem));
            }
        }

        public int SelectedDay
        {
            get
            {
                return _selectedday;
            }
            set
            {
                _selectedday = value;
                OnPropertyChanged(nameof(SelectedDay));
            }
        }
        /// <summary>
        /// Largest dayNo in the list, set by InitializeAsync and compared against when building the
        /// current and next labels.
        /// </summary>
        public int MaxDay
        {
            get
            {
                return _maxday;
            }
            set
            {
                _maxday = value;
                OnPropertyChanged(nameof(MaxDay));
            }
        }
        /// <summary>
        /// Label for the entry before the current one, either one day number or a range such as "1
        /// - 2".
        /// </summary>
        public string PreviousDay
        {
            get
            {
                return _previousday;
            }
            set
            {
                _previousday = value;
                OnPropertyChanged(nameof(PreviousDay));
            }
        }
        public string NextDay
        {
            get
            {
                return _nextday;
            }
            set
            {
                _nextday = value;
                OnPropertyChanged(nameof(NextDay));
            }
        }
        public string CurrentDay
        {
            get
            {
                return _currentDay;
            }
            set
            {
                _currentDay = value;
                OnPropertyChanged(nameof(CurrentDay));
            }
        }
        /// <summary>
        /// Parsed from the entry's fromDate text on every load or step.
        /// </summary>
        public DateTime CurrentDate
        {
            get
            {
                return _CurrentDate;
            }
            set
            {
                _CurrentDate = value;
                OnPropertyChanged(nameof(CurrentDate));
            }
        }
        /// <summary>
        /// Recomputed from cindex at the end of every load and step.
        /// </summary>
        public bool ShowPreviousNavigation
        {
            get
            {
                return _showPreviousNavigation;
            }
            set
            {
                _showPreviousNavigation = value;
                OnPropertyChanged(nameof(ShowPreviousNavigation));
            }
        }

        public bool ShowNextNavigation
        {
            get
            {
                return _showNextNavigation;
            }
            set
            {
                _showNextNavigation = value;
                OnPropertyChanged(nameof(ShowNextNavigation));

            }
        }
        public string DayHeading
        {
            get => _dayHeading;
            set
            {
                _dayHeading = value;
                OnPropertyChanged(nameof(DayHeading));
            }
        }

        /// <summary>
        /// Computed on each read with no change notification; it keeps a 3:2 ratio, so a screen
        /// width of 390 gives 260.
        /// </summary>
        public double ImageHeight
        {
            get
            {
                return App.ScreenWidth / 1.5;
            }
        }

        public string DayImageURL
        {
            get => _dayImageURL;
            set
            {
                _dayImageURL = value;
                OnPropertyChanged(nameof(DayImageURL));
            }
        }

        /// <summary>
        /// Change-guarded: assigning the current index raises no notification.
        /// </summary>
        public int SelectedImgIndex
        {
            get => _selectedImgIndex;
            set
            {
                if (value == _selectedImgIndex)
                {
                    return;
                }

                _selectedImgIndex = value;
                OnPropertyChanged();
            }
        }
        private ObservableCollection<DayImages> _DayImages = new ObservableCollection<DayImages>();
        /// <summary>
        /// The setter also raises IsSingleImage, because that value is computed from this
        /// collection and would otherwise not refresh.
        /// </summary>
        public ObservableCollection<DayImages> DayImages
        {
            get
            {
                return _DayImages;
            }

            set
            {
                _DayImages = value;
                OnPropertyChanged(nameof(DayImages));
                OnPropertyChanged(nameof(IsSingleImage));
            }
        }

        /// <summary>
        /// True only for exactly one image; an empty collection gives false.
        /// </summary>
        public bool IsSingleImage => DayImages.Count == 1;

        // Fields
        private int Maxindex;

        /// <summary>
        /// Position in ItinInBreif of the entry on screen.
        /// </summary>
        private int cindex;
        /// <summary>
        /// Position of the previous entry; GetNextDetail treats a negative value as having come
        /// from the first entry.
        /// </summary>
        private int pindex;
        private int nindex;

        private bool _isLast;
        private ObservableCollection<DayWiseItinerary> _itineraryDetailsItems;
        private int _selectedday;
        private int _maxday;
        private string _previousday;
        private string _nextday;
        private string _currentDay;
        private DateTime _CurrentDate;
        private bool _showPreviousNavigation;
        private bool _showNextNavigation;
        private string _dayHeading;
        private string _dayImageURL;
        private int _selectedImgIndex;

        public ItineraryDayWIseViewModel()
        {
        }

        // Methods
        public override void InitializeAsync(object navigationData)
        {
            // Records the screen view with the account code, booking number and last name from
            // settings before any loading starts.
            Analytics.TrackEvent("Detailed Itinerary", new Dictionary<string, string>
            {
                 { "Account Code", SettingsService.Accountcode },
                            { "Booking number", SettingsService.BkgNo.ToString() },
                            { "Last name", SettingsService.LoginLastName }
            });
            // Day numbers for the current, next and previous entries; the next and previous ones
            // are filled inside the cache callback.
            int intcurrentDay = 0, intnextday = 0, intprevday = 0;
            try
            {
                // IsBusy is changed through the main thread because it drives a bound busy
                // indicator.
                Device.BeginInvokeOnMainThread(() => IsBusy = true);
                // navigationData is the dayNo sent by the at-a-glance screen; text that is not a
                // number makes Convert.ToInt32 throw, which goes to the catch below.
                intcurrentDay = Convert.ToInt32(navigationData);
                // The cached list is read asynchronously. Everything below runs in the callback,
                // after this method has already returned. It uses the same cache key as the
                // at-a-glance screen; a missing key only clears IsBusy.
                App.cache.GetObject<List<ListObject>>("Itinerary" + SettingsService.ItineraryNo).Subscribe((List<ListObject> response) =>
                {
                    // Keeps the full list so the next and previous commands can step through it.
                    ItinInBreif = response.ToObservableCollection();

                    // Matches by dayNo, so the first entry with that day number is the one shown.
                    ListObject SelectedDay = ItinInBreif.FirstOrDefault(i => i.dayNo == intcurrentDay);
                    // Every neighbour position below is derived from this index.
                    cindex = ItinInBreif.IndexOf(SelectedDay);
                    // Leaves without filling the screen when the entry has no activities, clearing
                    // IsBusy.
                    if (SelectedDay.dayWiseItinerary == null || SelectedDay.dayWiseItinerary.Count == 0 || cindex > response.Count)
                    {
                        Device.BeginInvokeOnMainThread(() => IsBusy = false);
                        return;
                    }
                    // Sets IsLast to false on the entry's final activity before the activities are
                    // bound.
                    SelectedDay.dayWiseItinerary.LastOrDefault().IsLast = false;
                    ItineraryDetailsSelectedItem = SelectedDay.dayWiseItinerary.ToObservableCollection();

                    // DateTime.Parse follows the current culture's rules and throws on text it
                    // cannot read.
                    CurrentDate = DateTime.Parse(SelectedDay.fromDate);
                    DayHeading = SelectedDay.dayTitle;
                    DayImageURL = SelectedDay.ImagePath;

                    ObservableCollection<DayImages> imageList = new ObservableCollection<DayImages>();
                    foreach (var item in SelectedDay.imageList)
                    {
                        imageList.Add(new DayImages { image = item });
                    }
                    // Fallback: when the entry's image list is empty, its single ImagePath becomes
                    // the only image; with neither, DayImages stays empty and IsSingleImage is
                    // false.
                    if ((imageList == null || imageList.Count == 0) && !string.IsNullOrEmpty(SelectedDay.ImagePath))
                    {
                        imageList.Add(new DayImages { image = SelectedDay.ImagePath });

                    }
                    // Assigning a new collection also refreshes IsSingleImage through the setter.
                    DayImages = imageList;
                    // MaxDay is the largest day number, not the entry count: entries with days 1,
                    // 3 and 6 give MaxDay 6 and Maxindex 3.
                    MaxDay = ItinInBreif.Max(i => i.dayNo);
                    Maxindex = ItinInBreif.Count;

                    // For a day below MaxDay the label runs up to the day before the following
                    // entry: current day 3 with next entry 6 gives "3 - 5", with next entry 4 it
                    // gives "3".
                    if (intcurrentDay < MaxDay)
                    {
                        if (intcurrentDay + 1 == ItinInBreif.ElementAt(cindex + 1).dayNo)
                        {
                            CurrentDay = intcurrentDay.ToString();
                        }
                        else
                        {
                            CurrentDay = intcurrentDay + " - " + (ItinInBreif.ElementAt(cindex + 1).dayNo - 1);
                        }
                    }
                    else
                    {
                        // The day equal to MaxDay is shown alone, without a range.
                        CurrentDay = intcurrentDay.ToString();
                    }

                    // Previous label uses the same rule, ending one day before the current entry:
                    // previous day 1 and current day 3 give "1 - 2". At position 0 pindex is -1
                    // and PreviousDay keeps whatever value it had.
                    pindex = cindex - 1;
                    if (pindex >= 0)
                    {
                        intprevday = ItinInBreif.ElementAt(pindex).dayNo;
                        if (intprevday + 1 == ItinInBreif.ElementAt(pindex + 1).dayNo)
                        {
                            PreviousDay = intprevday.ToString();
                        }
                        else
                        {
                            PreviousDay = intprevday + " - " + (ItinInBreif.ElementAt(pindex + 1).dayNo - 1);
                        }
                    }

                    // Next label ends one day before the entry after next: with days 3, 6 and 8
                    // and current day 3, NextDay is "6 - 7". When the next day equals MaxDay the
                    // && stops early and the label is the single number.
                    nindex = cindex + 1;
                    if (nindex < ItinInBreif.Count)
                    {
                        intnextday = ItinInBreif.ElementAt(nindex).dayNo;
                        if (intnextday < MaxDay && intnextday + 1 != ItinInBreif.ElementAt(nindex + 1).dayNo)
                        {
                            NextDay = intnextday + " - " + (ItinInBreif.ElementAt(nindex + 1).dayNo - 1);
                        }
                        else
                        {
                            NextDay = intnextday.ToString();
                        }
                    }
                    else
                    {
                        ShowNextNavigation = false;
                    }

                    // Previous visibility is decided by the position, so the first entry hides the
                    // button whatever its day number.
                    if (cindex > 0)
                    {
                        ShowPreviousNavigation = true;
                    }
                    else
                    {
                        ShowPreviousNavigation = false;
                    }
                    // Maxindex equals the list count, so this gives the same answer as the bound
                    // test on nindex above.
                    if (nindex < Maxindex)
                    {
                        ShowNextNavigation = true;
                    }
                    else
                    {
                        ShowNextNavigation = false;
                    }
                    // Clears IsBusy after a successful fill; an error from the cache read clears
                    // it through the second callback.
                    Device.BeginInvokeOnMainThread(() => IsBusy = false);
                }, (ex) => Device.BeginInvokeOnMainThread(() => IsBusy = false));
            }
            catch (Exception ex)
            {
                // Reports errors raised while setting up the read, such as a navigationData that
                // is not a number, to App Center with the same account, booking and last-name
                // fields.
                Device.BeginInvokeOnMainThread(() => IsBusy = false);
                Crashes.TrackError(ex,
                        new Dictionary<string, string>
                        {
                            { "Account Code", SettingsService.Accountcode },
                            { "Booking number", SettingsService.BkgNo.ToString() },
                            { "Last name", SettingsService.LoginLastName }
                        });

            }
        }

        /// <summary>
        /// Steps one entry back from cindex and rebuilds every bound value for that entry; at
        /// position 0 it only hides the previous button.
        /// </summary>
        public void GetPreviousDetail()
        {
            int intcurrentDay = 0, intnextday = 0, intprevday = 0;
            // Clears the activity list before the new entry's collection is assigned.
            ItineraryDetailsSelectedItem = null;

            if (cindex > 0)
            {

                cindex--;
                intcurrentDay = ItinInBreif.ElementAt(cindex).dayNo;
                // The current entry's label ends one day before the entry just left, which now
                // sits at cindex + 1.
                if (intcurrentDay + 1 == ItinInBreif.ElementAt(cindex + 1).dayNo)
                {
                    CurrentDay = intcurrentDay.ToString();
                }
                else
                {
                    CurrentDay = intcurrentDay + " - " + (ItinInBreif.ElementAt(cindex + 1).dayNo - 1);
                }

                // SingleOrDefault needs day numbers to be unique: two entries with the same dayNo
                // make it throw InvalidOperationException.
                ListObject SelectedDay = ItinInBreif.SingleOrDefault(i => i.dayNo == intcurrentDay);

                // The ?. skips the assignment when the entry has no activities.
                SelectedDay.dayWiseItinerary.LastOrDefault()?.IsLast = false;
                ItineraryDetailsSelectedItem = SelectedDay.dayWiseItinerary.ToObservableCollection();

                // The same entry is looked up again by dayNo, with FirstOrDefault, for its heading
                // and image path.
                var SelectedDaySummary = ItinInBreif.FirstOrDefault(ib => ib.dayNo == intcurrentDay);
                DayHeading = SelectedDaySummary.dayTitle;
                DayImageURL = SelectedDaySummary.ImagePath;

                CurrentDate = DateTime.Parse(SelectedDay.fromDate);
                pindex = cindex - 1;
                if (pindex >= 0)
                {
                    intprevday = ItinInBreif.ElementAt(pindex).dayNo;
                    if (intprevday + 1 == ItinInBreif.ElementAt(pindex + 1).dayNo)
                    {
                        PreviousDay = intprevday.ToString();
                    }
                    else
                    {
                        PreviousDay = intprevday + " - " + (ItinInBreif.ElementAt(pindex + 1).dayNo - 1);
                    }
                }

                // After moving back, cindex + 1 is the entry just left, so it always exists; the
                // entry after it is read only when the next day is below MaxDay, because && stops
                // on the first false test.
                nindex = cindex + 1;
                intnextday = ItinInBreif.ElementAt(nindex).dayNo;
                if (intnextday < MaxDay && intnextday + 1 != ItinInBreif.ElementAt(nindex + 1).dayNo)
                {
                    NextDay = intnextday + " - " + (ItinInBreif.ElementAt(nindex + 1).dayNo - 1);
                }
                else
                {
                    NextDay = intnextday.ToString();
                }

                // Same image fallback as InitializeAsync: the entry's images, or ImagePath alone
                // when the list is empty.
                ObservableCollection<DayImages> imageList = new ObservableCollection<DayImages>();
                foreach (var item in SelectedDay.imageList)
                {
                    imageList.Add(new DayImages { image = item });
                }
                if ((imageList == null || imageList.Count == 0) && !string.IsNullOrEmpty(SelectedDay.ImagePath))
                {
                    imageList.Add(new DayImages { image = SelectedDay.ImagePath });

                }
                DayImages = imageList;
            }
            else
            {
                // Already at the first entry: nothing is reloaded, so the activity list stays null
                // from the step above.
                ShowPreviousNavigation = false;

            }
            // At the first entry the previous button is hidden.
            if (cindex > 0)
            {
                ShowPreviousNavigation = true;
            }
            else
            {
                ShowPreviousNavigation = false;
            }
            // nindex keeps its last computed value when no step was taken, and the next button
            // follows it.
            if (nindex < Maxindex)
            {
                ShowNextNavigation = true;
            }
            else
            {
                ShowNextNavigation = false;
            }
        }
        /// <summary>
        /// Steps one entry forward and rebuilds the bound values; unlike GetPreviousDetail, the
        /// work runs inside a try and failures are reported to App Center.
        /// </summary>
        public void GetNextDetail()
        {
            int intcurrentDay = 0, intnextday = 0, intprevday = 0;
            try
            {
                ItineraryDetailsSelectedItem = null;
                // Proceeds while cindex is below the entry count stored by InitializeAsync.
                if (cindex < Maxindex)
                {

                    cindex++;
                    intcurrentDay = ItinInBreif.ElementAt(cindex).dayNo;
                    // Same label rule as InitializeAsync; the day equal to MaxDay is shown without
                    // a range.
                    if (intcurrentDay < MaxDay)
                    {
                        if (intcurrentDay + 1 == ItinInBreif.ElementAt(cindex + 1)?.dayNo)
                        {
                            CurrentDay = intcurrentDay.ToString();
                        }
                        else
                        {
                            CurrentDay = intcurrentDay + " - " + (ItinInBreif.ElementAt(cindex + 1).dayNo - 1);
                        }
                    }
                    else
                    {
                        CurrentDay = intcurrentDay.ToString();
                    }


                    // Looks the entry up by dayNo with FirstOrDefault, so a duplicate day number
                    // resolves to its first entry.
                    ListObject SelectedDay = ItinInBreif.FirstOrDefault(i => i.dayNo == intcurrentDay);
                    // The ?. skips the assignment when the entry has no activities.
                    SelectedDay.dayWiseItinerary.LastOrDefault()?.IsLast = false;


                    ItineraryDetailsSelectedItem = SelectedDay.dayWiseItinerary.ToObservableCollection();
                    DayHeading = SelectedDay.dayTitle;
                    DayImageURL = SelectedDay.ImagePath;


                    CurrentDate = DateTime.Parse(SelectedDay.fromDate);
                    // pindex is negative only when the last computed previous position was -1,
                    // which means the step started from the first entry; the new previous entry is
                    // then position 0, labelled with its day number alone, without a range.
                    if (pindex < 0)
                    {
                        pindex = 0;
                        PreviousDay = ItinInBreif.ElementAt(0).dayNo.ToString();
                    }
                    else
                    {
                        pindex = cindex - 1;
                        intprevday = ItinInBreif.ElementAt(pindex).dayNo;
                        if (intprevday + 1 == ItinInBreif.ElementAt(pindex + 1).dayNo)
                        {
                            PreviousDay = intprevday.ToString();
                        }
                        else
                        {
                            PreviousDay = intprevday + " - " + (ItinInBreif.ElementAt(pindex + 1).dayNo - 1);
                        }
                    }

                    // nindex is checked against the entry count before it is read; past the end,
                    // the next button is hidden.
                    nindex = cindex + 1;
                    if (nindex < Maxindex)
                    {
                        intnextday = ItinInBreif.ElementAt(nindex).dayNo;
                        if (intnextday < MaxDay && intnextday + 1 != ItinInBreif.ElementAt(nindex + 1).dayNo)
                        {
                            NextDay = intnextday + " - " + (ItinInBreif.ElementAt(nindex + 1).dayNo - 1);
                        }
                        else
                        {
                            NextDay = intnextday.ToString();
                        }
                    }
                    else
                    {
                        ShowNextNavigation = false;
                    }

                    ObservableCollection<DayImages> imageList = new ObservableCollection<DayImages>();
                    foreach (var item in SelectedDay.imageList)
                    {
                        imageList.Add(new DayImages { image = item });
                    }
                    if ((imageList == null || imageList.Count == 0) && !string.IsNullOrEmpty(SelectedDay.ImagePath))
                    {
                        imageList.Add(new DayImages { image = SelectedDay.ImagePath });

                    }
                    DayImages = imageList;
                }
                else
                {
                    // Already past the end: nothing is reloaded, the activity list stays null and
                    // the next button is hidden.
                    ShowNextNavigation = false;
                }

                // Final visibility follows the updated cindex and nindex, whichever branch ran.
                if (cindex > 0)
                {
                    ShowPreviousNavigation = true;
                }
                else
                {
                    ShowPreviousNavigation = false;
                }
                if (nindex < Maxindex)
                {
                    ShowNextNavigation = true;
                }
                else
                {
                    ShowNextNavigation = false;
                }
            }
            catch(Exception ex)
            {
                // Reports the failure with the same account, booking and last-name fields used
                // elsewhere on this screen.
                Crashes.TrackError(ex,
                        new Dictionary<string, string>
                        {
                            { "Account Code", SettingsService.Accountcode },
                            { "Booking number", SettingsService.BkgNo.ToString() },
                            { "Last name", SettingsService.LoginLastName }
                        });
            }

        }
    }

    /// <summary>
    /// Wraps one image path so the bound image collection holds objects with an image property.
    /// </summary>
    public class DayImages
    {
        public string image { get; set; }
    }
}
