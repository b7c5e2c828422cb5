/*
 * Builds a frequent-flyer item view in code: a bordered frame holding two captioned entries bound
 * to the item's Accountcode and Airlinemembershipno, overlaid by a close icon. Tapping the icon
 * runs the remove command from the fflist layout's context, passing the item. CreateField builds
 * each captioned row, and FindResource supplies its focus color from application resources.
 */
using System.Collections.Generic;
using FFImageLoading.Forms;
using Mobility.Custom;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Mobility.Views;

public partial class AddPassengerView : ContentPage
{
        /// <summary>
        /// Each call builds a new view tree whose bindings resolve against whatever item becomes
        /// its BindingContext.
        /// </summary>
        internal object LoadFrequentFlyerTemplate()
        {
            var frame = new Frame
            {
                Padding = new Thickness(10D),
                BorderColor = Color.LightGray,
                CornerRadius = 5f,
                HasShadow = false
            };

            // The grid defines no rows; the row indexes that CreateField sets put the two fields
            // one above the other.
            var fieldsGrid = new Grid();
            fieldsGrid.Children.Add(CreateField("Frequent flyer", "Accountcode", 0));
            fieldsGrid.Children.Add(CreateField("Membership number", "Airlinemembershipno", 1));
            frame.Content = fieldsGrid;

            var removeTap = new TapGestureRecognizer();
            // The item's own context has no remove command, so this binds through the "fflist"
            // layout to reach its BindingContext.
            removeTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.RemoveFrequentFlyerCommand", source: fflist));
            // Binding to "." passes the item itself, so the command knows which entry's close icon
            // was tapped.
            removeTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));

            // Shifting 10 right and 10 up places the icon over the frame's top-right corner.
            var closeImage = new CachedImage
            {
                HeightRequest = 25D,
                HorizontalOptions = LayoutOptions.End,
                Source = "close",
                TranslationX = 10D,
                TranslationY = -10D,
                VerticalOptions = LayoutOptions.Start,
                WidthRequest = 25D
            };
            closeImage.GestureRecognizers.Add(removeTap);

            // Both children share the single cell, and the image, added last, draws over the
            // frame.
            var container = new Grid();
            container.Children.Add(frame);
            container.Children.Add(closeImage);

            return new ContentView { Content = container };
        }

        private View CreateField(string caption, string path, int row)
        {
            var field = new StackLayout();
            Grid.SetRow(field, row);

            field.Children.Add(new Label
            {
                Text = caption,
                VerticalTextAlignment = TextAlignment.Center
            });

            // If "Primary" is missing, FindResource throws and the template is not built.
            var entry = new CustomEntrywithborder
            {
                FocusColors = (Color)FindResource("Primary"),
                ReturnType = ReturnType.Next
            };
            Grid.SetColumn(entry, 1);
            // Entry text binds two-way by default, so typed text is written back to the item's
            // property.
            entry.SetBinding(Entry.TextProperty, new Binding(path));
            entry.SetValue(CustomEntrywithborder.UnFocusColorsProperty, Color.LightGray);
            field.Children.Add(entry);

            return field;
        }

        /// <summary>
        /// Searches the application resources, as StaticResource does; a missing key throws
        /// rather than returning null.
        /// </summary>
        private object FindResource(string key)
        {
            // With no current Application, this is null and the lookup falls through to the throw.
            var appResources = Application.Current?.Resources;
            if (appResources != null && appResources.TryGetValue(key, out var appValue))
                return appValue;

            throw new KeyNotFoundException($"StaticResource not found for key {key}");
        }
}
