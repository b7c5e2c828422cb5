/*
 * A view model with no state of its own. InitializeAsync passes the navigation data straight to
 * the base class, and GetTrip reports any caught exception to App Center.
 */
using System;
using System.Collections.Generic;

using Microsoft.AppCenter.Crashes;
using Mobility.Services;
using Mobility.ViewModels.Base;

namespace Mobility.ViewModels
{
    public class MainViewModel : ViewModelBase
    {
        public MainViewModel() 
        {
           
        }

        public void GetTrip()
        {
            try
            {


                
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.InnerException);
                // The report carries the account code, booking number and last name read from
                // SettingsService.
                Crashes.TrackError(ex, new Dictionary<string, string> { { "Account Code", SettingsService.Accountcode }, { "Booking number", SettingsService.BkgNo.ToString() }, { "Last name", SettingsService.LoginLastName } });
            }
        }

        public override void InitializeAsync(object navigationData)
        {            
            base.InitializeAsync(navigationData);
            
        }
    }
}
