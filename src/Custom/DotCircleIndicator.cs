/*
 * A button styled as a small dot whose background colour follows a bindable selection flag.
 */
using Xamarin.Forms;

namespace Mobility.Custom
{
    /// <summary>
    /// One round dot of PagerIndicatorDots; the selected dot is filled.
    /// </summary>
    public class DotCircleIndicator : Button
    {
        /// <summary>
        /// The callback recolours the dot, dark gray for true and light gray for false; it runs
        /// only on a change, so the constructor sets the starting light gray itself.
        /// </summary>
        public static readonly BindableProperty IsSelectedProperty =
            BindableProperty.Create(nameof(IsSelected), typeof(bool), typeof(DotCircleIndicator), false,
                propertyChanged: (bindable, oldValue, newValue) => ((DotCircleIndicator)bindable).BackgroundColor = (bool)newValue ? Color.DarkGray : Color.LightGray);

        public DotCircleIndicator()
        {
            // A radius of 7 makes the button a circle only when it is 14 units square.
            CornerRadius = 7;
            BackgroundColor = Color.LightGray;
        }

        public bool IsSelected
        {
            get => (bool)GetValue(IsSelectedProperty);
            set => SetValue(IsSelectedProperty, value);
        }
    }
}
