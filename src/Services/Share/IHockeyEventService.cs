/*
 * Declares a single call that records an event identified only by its name.
 */
namespace Mobility.Services.Share
{
    public interface IHockeyEventService
    {
        void TrackEvent(string eventName);
    }
}
