/*
 * Copies values from each day's sub-components onto fields of the day itself. Each field takes its
 * value from the first sub-component that carries it, with one pass over the days per field.
 */
using Mobility.Helpers;
using Mobility.Models.ItineraryPrice;
using System.Linq;
using Xamarin.Forms;

namespace Mobility.Views
{
    public partial class ItineraryDayWIseView : ContentPage
    {
        private void SetItineraryStyleByDay(ItineraryPrice itineraryPrice)
        {
            var daywiseitenary = itineraryPrice.DayWiseItinerary?.ToList();
            if (null != daywiseitenary)
            {
                // If no sub-component is flagged "Y", the day's existing notes are kept rather
                // than cleared.
                daywiseitenary.ForEach(dayitem => { if (null !=(dayitem?.SubComponents?.FirstOrDefault(x => x.SupplCmpntNotesInd == "Y"))) { dayitem.suppl_Notes = dayitem.SubComponents.FirstOrDefault(x => x.SupplCmpntNotesInd == "Y")?.suppl_Notes ?? ""; } });
                // The description is shown only when it is neither null nor empty.
                daywiseitenary.ForEach(dayitem => { if (null != (dayitem?.SubComponents?.FirstOrDefault(x => x.ClassOfTravelInd == "Y"))) { dayitem.classOfTravel_Desc = dayitem?.SubComponents?.FirstOrDefault(x => x.ClassOfTravelInd == "Y")?.classOfTravel_Desc ?? ""; dayitem.classOfTravelDescVisible = (dayitem.classOfTravel_Desc != "" && dayitem.classOfTravel_Desc != null); } });
                // Only the first sub-component is checked, so a day with no sub-components gets
                // false.
                daywiseitenary.ForEach(dayitem => { dayitem.OwnArrangementInd = (dayitem.SubComponents?.FirstOrDefault()?.OwnArrangementInd == "Y"); });
                daywiseitenary.ForEach(dayitem => { if (null !=(dayitem?.SubComponents?.FirstOrDefault(x => x.CmpntInfo != null))) dayitem.CmpntInfo = dayitem.SubComponents.FirstOrDefault(x => x.CmpntInfo != null)?.CmpntInfo; });
                // Every flag is cleared first, so only the final day ends up marked last, and an
                // empty list marks none.
                daywiseitenary.ForEach(dayitem => { dayitem.IsLast = false; });

                var lastDay = daywiseitenary.LastOrDefault();
                if (lastDay != null) lastDay.IsLast = true;
                // If no sub-component has an icon indicator, the day's existing icon is kept.
                daywiseitenary.ForEach(dayitem => { if (null != (dayitem?.SubComponents?.FirstOrDefault(x => x.IconInd != null))) dayitem.ItinFontIcon = FontAwesomeConstant.MapFontAwesomeChar(dayitem.SubComponents.FirstOrDefault(x => x.IconInd != null).IconInd); });
                // Unlike notes and icon, the title and description are set to "" when no
                // sub-component supplies them.
                daywiseitenary.ForEach(dayitem => { dayitem.cpntTitle = dayitem.SubComponents?.FirstOrDefault(x => x.CmpntTitle != null)?.CmpntTitle ?? ""; });
                daywiseitenary.ForEach(dayitem => { dayitem.cpntDesc = dayitem.SubComponents?.FirstOrDefault(x => x.CmpntDesc != null)?.CmpntDesc ?? ""; });
            }

        }
    }
}
