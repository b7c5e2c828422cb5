using Xamarin.Forms;

namespace Mobility.Custom
{
    /// <summary>
    /// An entry whose platform renderer draws a border in FocusColors while focused and in
    /// UnFocusColors otherwise.
    /// </summary>
    public class CustomEntrywithborder : Entry
    {
        public static readonly BindableProperty FocusColorsProperty =
            BindableProperty.Create(nameof(FocusColors), typeof(Color), typeof(CustomEntrywithborder), Color.Default);

        public static readonly BindableProperty UnFocusColorsProperty =
            BindableProperty.Create(nameof(UnFocusColors), typeof(Color), typeof(CustomEntrywithborder), Color.Default);

        public Color FocusColors
        {
            get => (Color)GetValue(FocusColorsProperty);
            set => SetValue(FocusColorsProperty, value);
        }

        public Color UnFocusColors
        {
            get => (Color)GetValue(UnFocusColorsProperty);
            set => SetValue(UnFocusColorsProperty, value);
        }
    }
}
