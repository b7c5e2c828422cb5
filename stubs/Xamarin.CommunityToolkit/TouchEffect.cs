// Stands in for Xamarin.CommunityToolkit.Effects.TouchEffect: the attached settings of the pressed
// look of a view (how long and with which easing it animates, and its opacity and scale while
// pressed), settable from XAML and C#.
using Xamarin.Forms;

namespace Xamarin.CommunityToolkit.Effects
{
    /// <summary>
    /// The attached values are only stored and read back here; nothing animates a pressed view,
    /// unlike the toolkit's TouchEffect, which applies this duration, easing, opacity and scale
    /// when the view is touched, and which offers many more settings than these five.
    /// </summary>
    public static class TouchEffect
    {
        public static readonly BindableProperty AnimationDurationProperty =
            BindableProperty.CreateAttached("AnimationDuration", typeof(int), typeof(TouchEffect), 0);

        public static readonly BindableProperty AnimationEasingProperty =
            BindableProperty.CreateAttached("AnimationEasing", typeof(Easing), typeof(TouchEffect), null);

        public static readonly BindableProperty PressedAnimationEasingProperty =
            BindableProperty.CreateAttached("PressedAnimationEasing", typeof(Easing), typeof(TouchEffect), null);

        public static readonly BindableProperty PressedOpacityProperty =
            BindableProperty.CreateAttached("PressedOpacity", typeof(double), typeof(TouchEffect), 1.0);

        public static readonly BindableProperty PressedScaleProperty =
            BindableProperty.CreateAttached("PressedScale", typeof(double), typeof(TouchEffect), 1.0);

        public static int GetAnimationDuration(BindableObject bindable)
        {
            return (int)bindable.GetValue(AnimationDurationProperty);
        }

        public static void SetAnimationDuration(BindableObject bindable, int value)
        {
            bindable.SetValue(AnimationDurationProperty, value);
        }

        public static Easing GetAnimationEasing(BindableObject bindable)
        {
            return (Easing)bindable.GetValue(AnimationEasingProperty);
        }

        public static void SetAnimationEasing(BindableObject bindable, Easing value)
        {
            bindable.SetValue(AnimationEasingProperty, value);
        }

        public static Easing GetPressedAnimationEasing(BindableObject bindable)
        {
            return (Easing)bindable.GetValue(PressedAnimationEasingProperty);
        }

        public static void SetPressedAnimationEasing(BindableObject bindable, Easing value)
        {
            bindable.SetValue(PressedAnimationEasingProperty, value);
        }

        public static double GetPressedOpacity(BindableObject bindable)
        {
            return (double)bindable.GetValue(PressedOpacityProperty);
        }

        public static void SetPressedOpacity(BindableObject bindable, double value)
        {
            bindable.SetValue(PressedOpacityProperty, value);
        }

        public static double GetPressedScale(BindableObject bindable)
        {
            return (double)bindable.GetValue(PressedScaleProperty);
        }

        public static void SetPressedScale(BindableObject bindable, double value)
        {
            bindable.SetValue(PressedScaleProperty, value);
        }
    }
}
