/*
 * Code-behind for a Xamarin.Forms page that attaches item templates built in code after loading
 * its XAML, reports construction errors to App Center, and scrolls its content back to the top.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;

namespace Mobility.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ItineraryDayWIseView : ContentPage
    {
        public ItineraryDayWIseView()
        {
            try
            {
                // Must run first, because dayImages and dayComponents stay null until it loads the
                // XAML.
                InitializeComponent();
                // The image and component templates are built in code (DayImageTemplate, ComponentTemplate).
                dayImages.ItemTemplate = CreateDayImageTemplate();
                BindableLayout.SetItemTemplate(dayComponents, ComponentTemplate);
            }
            catch (Exception e)
            {
                // The error is logged and swallowed, so the page may open without templates.
                Crashes.TrackError(e);
            }
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
        }

        private void ScrollToStart(System.Object sender, System.EventArgs eventArgs)
        {
            // The animated scroll is not awaited, so the handler returns at once.
            daywiseitinerary.ScrollToAsync(0, 0, true);
        }

    }
}
