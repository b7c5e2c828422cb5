/*
 * Builds the page's "more" menu and turns a chosen entry into navigation. The constructor sets the
 * page as its own binding context, resolves the navigation and settings services, and fills
 * MoreMenus: three fixed entries first, then entries chosen by settings flags and the tour type,
 * and Documents last. When SelectMenuCommand runs, OnSelectMenu takes the entry from SelectedMenu,
 * clears the selection, and matches the entry's Title against string cases to pick a view model
 * for the navigation service. A menu entry's Title therefore works as its key: an entry whose
 * Title matches no case does nothing when chosen.
 */
using Mobility.Models;
using Mobility.Services;
using Mobility.Services.Network;
using Mobility.Settings;
using Mobility.ViewModels;
using Mobility.ViewModels.Base;
using Mobility.ViewModels.EssentialInfo;
using Mobility.ViewModels.TravelJournal;
using Microsoft.AppCenter.Crashes;
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace Mobility.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MoreMenuListView : ContentPage
    {

        /// <summary>
        /// Resolved once in the constructor; OnSelectMenu uses it for every navigation.
        /// </summary>
        private readonly INavigationService navigationService;
        /// <summary>
        /// Read only in the constructor, so a setting that changes later does not change the menu
        /// already built.
        /// </summary>
        private readonly ISettingsService settingsService;
        #region Properties

        private ObservableCollection<MoreMenu> _MoreMenuList;

        /// <summary>
        /// Reads the configuration on each get and raises no change notification, so a binding sees
        /// the value current when it is evaluated.
        /// </summary>
        public string ClientCode
        {
            get
            {
                return TravellerAppConfig.Instance.ImageSufixName;
            }
        }

        /// <summary>
        /// The setter raises a change notification so that a replaced collection shows in the list;
        /// items added to the collection raise their own collection notifications.
        /// </summary>
        public ObservableCollection<MoreMenu> MoreMenus
        {
            get => _MoreMenuList;
            set
            {
                _MoreMenuList = value;
                OnPropertyChanged("MoreMenus");
            }
        }

        private MoreMenu _SelectedMenu { get; set; }
        /// <summary>
        /// OnSelectMenu reads this and then sets it to null, and the setter raises the change, so a
        /// two-way binding sees the selection removed and the same entry can be chosen again.
        /// </summary>
        public MoreMenu SelectedMenu
        {
            get => _SelectedMenu;
            set
            {
                _SelectedMenu = value;
                OnPropertyChanged("SelectedMenu");
            }
        }

        #endregion Properties

        /// <summary>
        /// Each read returns a new Command. It takes no parameter and acts on whatever SelectedMenu
        /// holds when it runs.
        /// </summary>
        public ICommand SelectMenuCommand => new Command(OnSelectMenu);

        public MoreMenuListView()
        {
            InitializeComponent();

            // The XAML binds to this page's own properties, including ClientCode, which the label
            // triggers compare with "IXVAVIA" and "SYTEDOR".
            BindingContext = this;
            navigationService = ViewModelLocator.Resolve<INavigationService>();
            settingsService = ViewModelLocator.Resolve<ISettingsService>();
            // The order of additions is the display order. Every Title must match a case in
            // OnSelectMenu character for character, or choosing that entry does nothing.
            MoreMenus = new ObservableCollection<MoreMenu>
            {
                new MoreMenu
                {
                     Icon = "flight",

                    Title = "Flight"
                },

                new MoreMenu
                {
                    Icon = "ic_weather",

                    Title = "Weather"

                },
                new MoreMenu
                {

                    Icon = "travel_expert",

                    Title = "Travel Expert"
                },

            };
            // Either flag alone is enough to add the Price entry.
            if (settingsService.ShowCostInd|| settingsService.ShowIncludeExcludeInd)
            {
                MoreMenus.Add(new MoreMenu
                {

                    Icon = "price_active",

                    Title = "Price"
                });
            }
            if (settingsService.ImportantInformationShowInd)
            {
                MoreMenus.Add(new MoreMenu
                {

                    Icon = "imp_info",

                    Title = "Important Information"
                });
            }
            // Shares the "imp_info" icon with Important Information, so the two entries differ
            // only by title.
            if (settingsService.EssentialInformationShowInd)
                MoreMenus.Add(new MoreMenu
                {

                    Icon = "imp_info",

                    Title = "Essential Travel Advice"
                });
            // Tour leaders go with group tours.
            if (settingsService.IsGroupTrip)
                MoreMenus.Add(new MoreMenu
                {
                    Icon = "travel_expert",
                    Title = "Tour guide"
                });
            // The == comparison is ordinal and case-sensitive, so "conf" or a null Tourtype
            // reaches neither branch.
            if (settingsService.Tourtype == "QUOTE")
            {

            }
            else if (settingsService.Tourtype == "CONF")
            {
                // A booked trip has a travel journal. Emergency Contact is added only when
                // Tourtype is "CONF" and FinalDocInd is set. Any other Tourtype adds nothing here.
                MoreMenus.Add(new MoreMenu
                {
                    Icon = "Itinerary",
                    Title = "Travel Journal"
                });
                if (settingsService.FinalDocInd)
                {
                    MoreMenus.Add(new MoreMenu
                    {

                        Icon = "contact_active",
                        Title = "Emergency Contact"

                    });
                }
                // The booking form is offered for a booking that carries its DALVEVEX link.
                if (!string.IsNullOrEmpty(settingsService.DALVEVEXLink))
                {
                    MoreMenus.Add(new MoreMenu
                    {
                        Icon = "documents",
                        Title = "Booking Form"
                    });
                }

            }
            // Added in every case, so the menu always has at least four entries. For example, with
            // every flag false and Tourtype "QUOTE", it holds Flight, Weather, Travel Expert and
            // Documents. With every flag set, a non-empty link and Tourtype "CONF", it holds
            // eleven entries.
            MoreMenus.Add(new MoreMenu
            {

                Icon = "documents",
                Title = "Documents"
            });
        }

        protected override void OnAppearing()
        {
            try
            {
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
            }
        }

        private async void OnSelectMenu()
        {
            // The selection is copied and cleared before any await, so the page's selection is
            // reset while navigation runs. The null check returns early when the command runs with
            // nothing selected.
            var menu = SelectedMenu;
            SelectedMenu = null;
            if (menu == null)
                return;
            // Several cases list more than one title. Only one title in each group is created by
            // the constructor, so the others match only entries placed in MoreMenus in some other
            // way.
            switch (menu.Title)
            {
                case "Flight":
                case "Flyplan og e-billetter":
                    await navigationService.NavigateToAsync<FlightScheduleViewModel>();
                    break;

                case "Weather":
                    await navigationService.NavigateToAsync<WeatherCitiesViewModel>();
                    break;

                case "Travel Expert":
                case "Travel Designer":
                case "Rejseekspert":
                    await navigationService.NavigateToAsync<TravelExpertViewModel>();
                    break;

                case "Tour guide":
                    await navigationService.NavigateToAsync<TourGuideViewModel>();
                    break;

                case "Price":
                case "Price, Inclusion & Extras":
                case "Pris":
                    await navigationService.NavigateToAsync<PriceDetailViewModel>();
                    break;

                case "Important Information":
                case "Travel Information":
                    await navigationService.NavigateToAsync<ImportantInformationViewModel>();
                    break;

                case "Essential Travel Advice":
                case "Pre Travel Information":
                case "Vigtige rejseråd":
                    await navigationService.NavigateToAsync<EssentialTravelAdviceViewModel>();
                    break;
                case "Emergency Contact":
                case "Travel Contacts":
                case "Nyttige kontakter":
                    await navigationService.NavigateToAsync<ContactsViewModel>();
                    break;

                case "Travel Journal":
                    await navigationService.NavigateToAsync<TravelJournalViewModel>();
                    break;
                // Connectivity is checked when the entry is chosen rather than when the menu is
                // built. Without a connection, the page stays where it is.
                case "Booking Form":
                    var checkNetwork = ViewModelLocator.Resolve<ICheckNetwork>();
                    if (await checkNetwork.NetConnectedAsync())
                    {
                        await navigationService.NavigateToAsync<BookingFormViewModel>();
                    }
                    else
                    {
                        // The message is passed as the alert's title, with an empty body and a
                        // single "Ok" button.
                        Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Check your internet connection and try again.", "", "Ok");
                    }
                    break;

                case "Documents":
                // Documents is the entry that reaches this case in every menu the constructor
                // builds.
                case "Travel Documents":
                    // The documents grid leads on to the online documents ("OD"), uploads and entry documents.
                    await navigationService.NavigateToAsync<DocumentGridViewModel>();
                    break;
            }
        }
    }
}
