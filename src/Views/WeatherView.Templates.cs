/*
 * Builds two item templates in code rather than markup, each returning a fresh view tree whose
 * bindings resolve against the item set as its binding context. The category template lays out a
 * name and value on the left with a font-glyph icon on the right. The weekly template stacks an
 * SVG icon, min/max text and day name inside a styled card. Both templates and the shared label
 * factory look up fonts, colours and sizes by resource key and use WeatherTextColor.
 */
using System.Collections.Generic;
using FFImageLoading.Svg.Forms;
using Xamarin.Forms;
using Xamarin.Forms.PancakeView;
using Xamarin.Forms.Xaml;

namespace Mobility.Views
{
    public partial class WeatherView : ContentPage
    {
        /// <summary>
        /// Every call returns a new grid, so items never share view instances; the icon glyph, name
        /// and value come from the bound item.
        /// </summary>
        private object LoadWeatherCategoryTemplate()
        {
            // The star column takes the remaining width for text, and the auto column shrinks to
            // the 40x40 icon; the two auto rows put the name above the value.
            var grid = new Grid
            {
                Margin = new Thickness(0),
                Padding = new Thickness(0),
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Auto }
                },
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto }
                },
                VerticalOptions = LayoutOptions.Center
            };

            var icon = new FontImageSource { Size = 25 };
            // A dynamic resource follows later changes to "FontAwesomeSolid", while the colour
            // below is read once when the template is built.
            icon.SetDynamicResource(FontImageSource.FontFamilyProperty, "FontAwesomeSolid");
            // The glyph is not fixed: WeatherTypeIcon passes through the "codetofontimage"
            // converter, so the icon follows whatever code the item carries.
            icon.SetBinding(FontImageSource.GlyphProperty, new Binding("WeatherTypeIcon", converter: (IValueConverter)FindStaticResource("codetofontimage")));
            icon.Color = (Color)FindStaticResource("Primary");

            var image = new Image
            {
                Aspect = Aspect.AspectFit,
                HeightRequest = 40,
                WidthRequest = 40,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Source = icon
            };
            // Spanning both rows centres the icon against the name and value pair instead of
            // aligning it to one line.
            Grid.SetRowSpan(image, 2);
            Grid.SetColumn(image, 1);
            grid.Children.Add(image);

            var nameLabel = new Label
            {
                FontFamily = (string)FindStaticResource("TitleRegular"),
                HorizontalOptions = LayoutOptions.StartAndExpand,
                HorizontalTextAlignment = TextAlignment.Start,
                TextColor = WeatherTextColor,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            nameLabel.SetBinding(Label.TextProperty, "WeatherTypeName");
            // Sizes are 18 on iOS and 14 on Android, each smaller than the value label's size on
            // the same platform.
            nameLabel.FontSize = new OnPlatform<double>
            {
                Platforms =
                {
                    new On { Platform = new List<string> { "iOS" }, Value = 18d },
                    new On { Platform = new List<string> { "Android" }, Value = 14d }
                }
            };
            Grid.SetRow(nameLabel, 0);
            Grid.SetColumn(nameLabel, 0);
            grid.Children.Add(nameLabel);

            var valueLabel = new Label
            {
                FontFamily = (string)FindStaticResource("TextRegular"),
                HorizontalOptions = LayoutOptions.StartAndExpand,
                HorizontalTextAlignment = TextAlignment.Start,
                TextColor = (Color)FindStaticResource("TextColor"),
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            valueLabel.SetBinding(Label.TextProperty, "WeatherTypeValue");
            // At 25 on iOS and 20 on Android, the value reads larger than its name.
            valueLabel.FontSize = new OnPlatform<double>
            {
                Platforms =
                {
                    new On { Platform = new List<string> { "iOS" }, Value = 25d },
                    new On { Platform = new List<string> { "Android" }, Value = 20d }
                }
            };
            Grid.SetRow(valueLabel, 1);
            Grid.SetColumn(valueLabel, 0);
            grid.Children.Add(valueLabel);

            return grid;
        }

        /// <summary>
        /// One day of the weekly strip: icon, min/max and day name in a card that takes the
        /// page's MainFrame style and squares its corners for the same client codes as the page.
        /// </summary>
        private object LoadWeeklyWeatherTemplate()
        {
            // Only the height varies by idiom, 60 on phones and 120 on tablets; AspectFill may
            // crop the SVG to fill that space.
            var icon = new SvgCachedImage
            {
                Aspect = Aspect.AspectFill,
                HeightRequest = new OnIdiom<double> { Phone = 60, Tablet = 120 },
                HorizontalOptions = LayoutOptions.Center
            };
            // The source property is taken from CachedImage, the base type of SvgCachedImage.
            icon.SetBinding(FFImageLoading.Forms.CachedImage.SourceProperty, "WeatherIcon");

            // Both labels come from one factory so their font, size and colour match; only the
            // bound path differs.
            var minMaxLabel = CreateDayLabel();
            minMaxLabel.SetBinding(Label.TextProperty, "MinMaxTemp");
            var dayNameLabel = CreateDayLabel();
            dayNameLabel.SetBinding(Label.TextProperty, "DayName");

            var stack = new StackLayout { VerticalOptions = LayoutOptions.Start };
            stack.Children.Add(icon);
            stack.Children.Add(minMaxLabel);
            stack.Children.Add(dayNameLabel);

            var frame = new PancakeView
            {
                Style = (Xamarin.Forms.Style)FindStaticResource("MainFrame"),
                WidthRequest = new OnIdiom<double> { Phone = 120, Tablet = 150 },
                Content = stack
            };
            foreach (var clientCode in new[] { "SYVIDOR", "PRINEBEX" })
            {
                // With source set to the page, the trigger reads the page's ClientCode rather than
                // the day item's; for either listed code the radius becomes 0, otherwise the
                // MainFrame style's radius stays.
                var trigger = new DataTrigger(typeof(PancakeView))
                {
                    Binding = new Binding("BindingContext.ClientCode", source: this),
                    Value = clientCode
                };
                trigger.Setters.Add(new Setter { Property = PancakeView.CornerRadiusProperty, Value = new CornerRadius(0) });
                frame.Triggers.Add(trigger);
            }

            // The 10-unit top and bottom padding spaces the cards apart without changing the
            // card's own style.
            return new ContentView { Padding = new Thickness(0, 10), Content = frame };
        }

        private Label CreateDayLabel()
        {
            return new Label
            {
                FontFamily = (string)FindStaticResource("TextRegular"),
                FontSize = (double)FindStaticResource("LargeSize"),
                HorizontalTextAlignment = TextAlignment.Center,
                TextColor = WeatherTextColor
            };
        }
    }
}
