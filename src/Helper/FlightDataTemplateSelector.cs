/*
 * Chooses the list template for a FlightDetail item: AirTravelTemplate when its CpntType contains
 * "DAIR", and FlightTemplate otherwise, including when CpntType is null. Any exception, such as an
 * item of another type failing the cast, is reported to App Center Crashes and null is returned.
 */
using Microsoft.AppCenter.Crashes;
using Mobility.Models.Flight;
using System;
using Xamarin.Forms;

namespace Mobility.Helper
{
    public class FlightDataTemplateSelector : DataTemplateSelector
    {
        public DataTemplate FlightTemplate { get; set; }
        public DataTemplate AirTravelTemplate { get; set; }
        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            try
            {
                if (((FlightDetail)item).CpntType is null) return FlightTemplate;

                return ((FlightDetail)item).CpntType.Contains("DAIR") ? AirTravelTemplate : FlightTemplate;
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                return null;
            }
        }
    }
}
