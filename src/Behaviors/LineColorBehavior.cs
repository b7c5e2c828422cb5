/*
 * Declares two attached bindable properties that any bindable view can carry: an on/off switch
 * defaulting to false and a line colour defaulting to Color.Default. The static Get/Set pairs are
 * what XAML attached-property syntax calls to read and write them on a given view.
 */
using Xamarin.Forms;

namespace Mobility.Behaviors
{
    /// <summary>
    /// Attached line colour of an entry's underline; a platform renderer draws the line when
    /// ApplyLineColor is set.
    /// </summary>
    public static class LineColorBehavior
    {
        public static readonly BindableProperty ApplyLineColorProperty =
            BindableProperty.CreateAttached("ApplyLineColor", typeof(bool), typeof(LineColorBehavior), false);

        public static readonly BindableProperty LineColorProperty =
            BindableProperty.CreateAttached("LineColor", typeof(Color), typeof(LineColorBehavior), Color.Default);

        /// <summary>
        /// Casts straight from GetValue; the registered defaults mean a value of the right type is
        /// there even when XAML never sets one.
        /// </summary>
        public static bool GetApplyLineColor(BindableObject view)
        {
            return (bool)view.GetValue(ApplyLineColorProperty);
        }

        public static void SetApplyLineColor(BindableObject view, bool value)
        {
            view.SetValue(ApplyLineColorProperty, value);
        }

        public static Color GetLineColor(BindableObject view)
        {
            return (Color)view.GetValue(LineColorProperty);
        }

        public static void SetLineColor(BindableObject view, Color value)
        {
            view.SetValue(LineColorProperty, value);
        }
    }
}
