using Xamarin.Forms;

namespace Mobility.Helper.ImageCrop
{
    /// <summary>
    /// This delegate declaration encapsulates 
    /// methods that handle the TouchAction event.
    /// </summary>
    public delegate void TouchActionEventHandler(object sender, TouchActionEventArgs args);

    /// <summary>
    /// One touch: what happened and where, in the view's coordinates.
    /// </summary>
    public class TouchActionEventArgs : System.EventArgs
    {
        public TouchActionEventArgs(TouchActionType type, Point location)
        {
            Type = type;
            Location = location;
        }

        public TouchActionType Type { get; private set; }

        public Point Location { get; private set; }
    }

    /// <summary>
    /// Touch action type.
    /// </summary>
    public enum TouchActionType
    {
        /// <summary>
        /// The entered.
        /// </summary>
        Entered,

        /// <summary>
        /// The pressed.
        /// </summary>
        Pressed,

        /// <summary>
        /// The moved.
        /// </summary>
        Moved,

        /// <summary>
        /// The released.
        /// </summary>
        Released,

        /// <summary>
        /// The exited.
        /// </summary>
        Exited,

        /// <summary>
        /// The cancelled.
        /// </summary>
        Cancelled
    }
}
