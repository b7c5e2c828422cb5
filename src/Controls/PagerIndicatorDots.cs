/*
 * Draws a horizontal row of dots for a page indicator, with one DotCircleIndicator per item in the
 * bound gallery collection. Replacing ItemsSource rebuilds the row and highlights the first dot.
 * Changing SelectedIndex then moves the highlight to the matching child. SelectedIndex binds
 * two-way, so the pager and its host can share the current position.
 */
using System.Collections.Generic;
using System.Linq;
using Mobility.Custom;
using Xamarin.Forms;
using GalleryResponse = Mobility.Models.Accomodation.GalleryDetail;

namespace Mobility.Controls
{
    public class PagerIndicatorDots : StackLayout
    {
        /// <summary>
        /// Receives the SelectedIndex value read just before ItemsSource is replaced.
        /// </summary>
        private int _selectedIndex;

        public PagerIndicatorDots()
        {
            HorizontalOptions = LayoutOptions.FillAndExpand;
            VerticalOptions = LayoutOptions.Center;
            Orientation = StackOrientation.Horizontal;
          
        }

        /// <summary>
        /// Runs the changing callback before the new value is stored and the changed callback after
        /// it, so the old index is captured while the old collection is still in place.
        /// </summary>
        public static BindableProperty ItemsSourceProperty =
            BindableProperty.Create("ItemsSource", typeof(IEnumerable<GalleryResponse>), typeof(PagerIndicatorDots), default(IEnumerable<GalleryResponse>), BindingMode.OneWay,
            propertyChanged: (bindable, oldValue, newValue) => ((PagerIndicatorDots)bindable).ItemsSourceChanged(), propertyChanging: (bindable, oldValue, newValue) => ((PagerIndicatorDots)bindable).ItemsSourceChanging());


        public IEnumerable<GalleryResponse> ItemsSource
        {
            get { return (IEnumerable<GalleryResponse>)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }


        public static BindableProperty SelectedIndexProperty =
            BindableProperty.Create(nameof(SelectedIndex), typeof(int), typeof(PagerIndicatorDots), 0, BindingMode.TwoWay, null, propertyChanged: (bindable, oldValue, newValue) => ((PagerIndicatorDots)bindable).SelectedIndexChanged());


        public int SelectedIndex
        {
            get { return (int)GetValue(SelectedIndexProperty); }
            set { SetValue(SelectedIndexProperty, value); }
        }


        private void ItemsSourceChanging()
        {
            // Captures the index only when a collection is being replaced, not on the first
            // assignment from null.
            if (ItemsSource != null)
                _selectedIndex = SelectedIndex;
        }

        private void ItemsSourceChanged()
        {
            // Old dots are cleared first, so a null or empty source leaves no dots at all.
            Children.Clear();
          	if (ItemsSource == null)
                return;

            // Count() enumerates the whole sequence once to size the row.
            var dotCount = ItemsSource.Count();

            if (dotCount > 0)
            {
                for (int i = 0; i < dotCount; i++)
                {
                    var dot = new DotCircleIndicator()
                    {
                        IsSelected = false,
                        HeightRequest = 14,
                        WidthRequest = 14,
                    };

                    Children.Add(dot);

                }
            }

            // Dot 0 is highlighted whatever SelectedIndex currently holds, and it stays that way
            // until SelectedIndex next changes.
            if (Children.Count > 0)
                ((DotCircleIndicator)Children.ElementAt(0)).IsSelected = true;

        }

        /// <summary>
        /// Sets exactly one dot when the index is in range, for example index 2 of four dots lights
        /// only the third. An index below zero or at least Children.Count leaves every dot
        /// unselected. Each child must be a DotCircleIndicator, or the cast throws.
        /// </summary>
        private void SelectedIndexChanged()
        {
            for (var i = 0; i < Children.Count; i++)
            {
                if (SelectedIndex == i)
                {
                    ((DotCircleIndicator)Children.ElementAt(i)).IsSelected = true;
                }
                else
                {
                    ((DotCircleIndicator)Children.ElementAt(i)).IsSelected = false;
                }
            }
        }

        private static void UnselectDot(Button dot)
        {
            dot.Opacity = 0.5;
        }

        private static void SelectDot(Button dot)
        {
            dot.Opacity = 1;
        }
    }
}
