/*
 * View model for the flyout menu: it holds a fixed collection of six menu entries plus the
 * signed-in user's name and salutation, copied from SettingsService when the object is built. Both
 * string setters raise change notifications so bound views refresh.
 */
using Mobility.ViewModels.Base;
using System.Collections.ObjectModel;

namespace Mobility.Views
{
    class FlyoutPageViewModel : ViewModelBase
    {
        private string _username;
        private string _usersalutation;

        /// <summary>
        /// Assigning a new collection here raises no change notification, so bindings keep the old
        /// one; edit its contents instead.
        /// </summary>
        public ObservableCollection<FlyoutPageItem> MenuItems { get; set; }

        /// <summary>
        /// The notification uses a string literal, so renaming this property also requires updating
        /// the string or bindings stop refreshing.
        /// </summary>
        public string Username { get => _username; set { _username = value; OnPropertyChanged("Username"); } }

        public string UserSalutation { get => _usersalutation; set { _usersalutation = value; OnPropertyChanged("UserSalutation"); } }

        public FlyoutPageViewModel()
        {
            // Entries are listed in display order, and each Id matches its position (0 to 5). Each
            // TargetType is the view that entry opens; Log Out opens LoginView.
            MenuItems = new ObservableCollection<FlyoutPageItem>(new[]
            {
                new FlyoutPageItem{Id = 0, Icon="home",Title= "Dashboard", TargetType=typeof(ConfirmTripView)},
                new FlyoutPageItem{Id = 1, Icon="profile",Title= "Profile", TargetType = typeof (ProfileView)},
                new FlyoutPageItem{Id = 2, Icon="info_active",Title= "About Company", TargetType=typeof(AboutPage)},
                new FlyoutPageItem{Id = 3, Icon="ic_privacypolicy",Title= "Privacy Policy", TargetType = typeof(PrivacyPolicyView)},
                new FlyoutPageItem{Id = 4, Icon="faq",Title= "FAQ", TargetType = typeof(FAQPageView)},
                new FlyoutPageItem{Id = 5, Icon="logout",Title= "Log Out", TargetType = typeof(LoginView)},
            });


            // These values are read only once, so later settings changes appear only if the
            // properties are set again.
            Username = SettingsService.CurrentUserName;
            UserSalutation = SettingsService.CurrentUserSalutation;
        }

    }
}
