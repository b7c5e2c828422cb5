// Stands in for Xamarin.CommunityToolkit.UI.Views.Expander and ExpandState: a view showing a
// Header, with a Content below it that is in the view tree only while IsExpanded is true. Tapping
// the header, or setting IsExpanded, opens and closes it.
using Xamarin.Forms;

namespace Xamarin.CommunityToolkit.UI.Views
{
    public enum ExpandState
    {
        Expanding,
        Expanded,
        Collapsing,
        Collapsed
    }

    public class Expander : ContentView
    {
        public static readonly BindableProperty HeaderProperty =
            BindableProperty.Create(nameof(Header), typeof(View), typeof(Expander), null,
                propertyChanged: (bindable, oldValue, newValue) => ((Expander)bindable).OnHeaderChanged((View)oldValue, (View)newValue));

        // Hides ContentView.ContentProperty: here Content is the part that opens and closes, while
        // the base content holds the header and, when open, this content.
        public static new readonly BindableProperty ContentProperty =
            BindableProperty.Create(nameof(Content), typeof(View), typeof(Expander), null,
                propertyChanged: (bindable, oldValue, newValue) => ((Expander)bindable).OnContentChanged((View)oldValue, (View)newValue));

        public static readonly BindableProperty IsExpandedProperty =
            BindableProperty.Create(nameof(IsExpanded), typeof(bool), typeof(Expander), false, BindingMode.TwoWay,
                propertyChanged: (bindable, oldValue, newValue) => ((Expander)bindable).OnIsExpandedChanged((bool)newValue));

        static readonly BindablePropertyKey StatePropertyKey =
            BindableProperty.CreateReadOnly(nameof(State), typeof(ExpandState), typeof(Expander), ExpandState.Collapsed);

        public static readonly BindableProperty StateProperty = StatePropertyKey.BindableProperty;

        readonly StackLayout layout = new StackLayout { Spacing = 0 };
        readonly TapGestureRecognizer headerTap;

        public Expander()
        {
            headerTap = new TapGestureRecognizer { Command = new Command(() => IsExpanded = !IsExpanded) };
            base.Content = layout;
        }

        public View Header
        {
            get { return (View)GetValue(HeaderProperty); }
            set { SetValue(HeaderProperty, value); }
        }

        public new View Content
        {
            get { return (View)GetValue(ContentProperty); }
            set { SetValue(ContentProperty, value); }
        }

        public bool IsExpanded
        {
            get { return (bool)GetValue(IsExpandedProperty); }
            set { SetValue(IsExpandedProperty, value); }
        }

        public ExpandState State
        {
            get { return (ExpandState)GetValue(StateProperty); }
        }

        void OnHeaderChanged(View oldHeader, View newHeader)
        {
            if (oldHeader != null)
            {
                oldHeader.GestureRecognizers.Remove(headerTap);
                layout.Children.Remove(oldHeader);
            }
            if (newHeader != null)
            {
                newHeader.GestureRecognizers.Add(headerTap);
                layout.Children.Insert(0, newHeader);
            }
        }

        void OnContentChanged(View oldContent, View newContent)
        {
            if (oldContent != null)
            {
                layout.Children.Remove(oldContent);
            }
            if (newContent != null && IsExpanded)
            {
                layout.Children.Add(newContent);
            }
        }

        void OnIsExpandedChanged(bool isExpanded)
        {
            SetValue(StatePropertyKey, isExpanded ? ExpandState.Expanding : ExpandState.Collapsing);
            var content = Content;
            if (content != null)
            {
                if (isExpanded && !layout.Children.Contains(content))
                {
                    layout.Children.Add(content);
                }
                else if (!isExpanded)
                {
                    layout.Children.Remove(content);
                }
            }
            // The real expander animates, so it reaches its final state after this change has
            // returned (PassengerDetailsView collapses all its expanders in one loop on that basis).
            Device.BeginInvokeOnMainThread(() => SetValue(StatePropertyKey, IsExpanded ? ExpandState.Expanded : ExpandState.Collapsed));
        }
    }
}
