/*
 * Declares one call that shares an itinerary as an image URL together with text.
 */
namespace Mobility.Services.Share
{
    public interface IShareService
    {
        void ShareItinerary(string imageurl, string textitinerary);
    }
}
