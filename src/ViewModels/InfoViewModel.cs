/*
 * Prepares the introduction screen. On initialization it logs an analytics event and exposes the
 * tour description from SettingsService in two forms: a string with paragraph tags turned into
 * line breaks, and an HtmlWebViewSource holding the unchanged HTML. IsAndroid and IsiOS report the
 * running platform for bindings.
 */
using System;
using System.Collections.Generic;
using System.Reactive.Linq;
using Akavache;
using Microsoft.AppCenter.Analytics;
using Mobility.Controls;
using Mobility.Models;
using Mobility.ViewModels.Base;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;

namespace Mobility.ViewModels
{
    public class InfoViewModel : ViewModelBase
    {
        public string ClientCode
        {
            get { return TravellerAppConfig.Instance.ImageSufixName; }
        }


        private HtmlWebViewSource _coverLetter;
        public HtmlWebViewSource CoverLetter
        {
            get { return _coverLetter; }
            set
            {
                // Compared by reference, so the fresh source built in InitializeAsync always
                // raises the change.
                if (value == _coverLetter)
                    return;

                _coverLetter = value;
                OnPropertyChanged("CoverLetter");
            }
        }

        public bool IsAndroid
        {
            get
            {
                return Device.RuntimePlatform == "Android";
            }
        }

        public bool IsiOS
        {
            get
            {
                return Device.RuntimePlatform == "iOS";
            }
        }

        private string _coverLetterString;
        public string CoverLetterString
        {
            get
            {
                return _coverLetterString;
            }
            set
            {
                if (value != _coverLetterString)
                {
                    _coverLetterString = value;
                    OnPropertyChanged("CoverLetterString");
                }
            }
        }


        public InfoViewModel()
        {
        }

        public override void InitializeAsync(object navigationData)
        {
            Analytics.TrackEvent("Intro Page", new Dictionary<string, string>()
                {
                    {"Account Code",SettingsService.Accountcode},
                    {"Booking number",SettingsService.BkgNo.ToString()},
                    {"Last name",SettingsService.LoginLastName}
                });

            // Replace is called on TourDescription directly, so a null description throws here.
            // Example: <p>A</p><p>B</p> becomes <br>A<br><br>B<br>, with the join between
            // paragraphs turned into a double break.
            CoverLetterString = SettingsService.TourDescription.Replace("</p><p>","<br><br>").Replace("<p>","<br>").Replace("</p>","<br>");
            CoverLetter = new HtmlWebViewSource()
            {
                Html = SettingsService.TourDescription
            };
        }
    }
}
