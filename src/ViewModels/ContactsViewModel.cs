/*
 * Shows the emergency contact categories and routes the user to the matching detail page.
 * OpenContectDetailCommand sends the parameter "CLIENT" to ContactDetailsViewModel and any other
 * value to SupplierContactViewModel, passing the parameter on as navigation data. InitializeAsync
 * loads nothing and only logs the page view to App Center Analytics.
 */
using Microsoft.AppCenter.Analytics;
using Mobility.Models.Document;
using Mobility.ViewModels.Base;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Xamarin.Forms;

namespace Mobility.ViewModels
{
    public class ContactsViewModel:ViewModelBase
    {
        ObservableCollection<ContactNoResourceCollection> _contactNumbers;

        ObservableCollection<SupplierInfo> _contactItem;
        public string Title { get => _Title; set { _Title = value; OnPropertyChanged("Title"); } }
        string _Title = "Emergency contact";
        /// <summary>
        /// get or set the contact numbers
        /// </summary>
        public ObservableCollection<ContactNoResourceCollection> ContactNumbers
        {
            get { return _contactNumbers; }
            set
            {
                _contactNumbers = value;
                OnPropertyChanged("ContactNumbers");
            }
        }

        /// <summary>
        /// get or set the  contact Items
        /// </summary>
        public ObservableCollection<SupplierInfo> ContactItems
        {
            get { return _contactItem; }
            set
            {
                if (value == _contactItem) return;
                _contactItem = value;
                OnPropertyChanged("ContactItems");
            }
        }

        /// <summary>
        /// The expression body builds a new Command each time the property is read.
        /// </summary>
        public ICommand OpenContectDetailCommand => new Command(ShowContact);

        public ContactsViewModel()
        {
        }

        private void ShowContact(object type)
        {
            // Calls ToString on the parameter, so a null parameter throws. string.Equals here is a
            // case-sensitive ordinal match, so "client" goes to the supplier page.
            if (type.ToString().Equals("CLIENT"))
                NavigationService.NavigateToAsync<ContactDetailsViewModel>(type);
            else
                NavigationService.NavigateToAsync<SupplierContactViewModel>(type);
        }

        public override void InitializeAsync(object navigationData)
        {
            Analytics.TrackEvent("Emergency Contact Page", new Dictionary<string, string>
            {
            {"Account Code",SettingsService.Accountcode },
                {"Booking number",SettingsService.BkgNo.ToString() },
            {"Last name",SettingsService.LoginLastName }

            });
        }
    }
}
