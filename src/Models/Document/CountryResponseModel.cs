/*
 * Carries the country list response. Each row links an itinerary number to a country name, a
 * country code, a document image path and a document URL, all held as text.
 */
using System.Collections.Generic;

namespace Mobility.Models.Document
{
    public class CountryResponseModel: BaseResponseModel
    {
        public List<CountryDetail> listObject { get; set; }
    }

    public class CountryDetail
    {
        public string itineraryNo { get; set; }
        public string countryName { get; set; }
        public string countryCode { get; set; }
        public string documentImagePath { get; set; }
        public string documentUrl { get; set; }
    }    
}
