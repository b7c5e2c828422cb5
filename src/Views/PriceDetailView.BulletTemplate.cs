/*
 * Builds in code a list item template that shows each item as a bullet beside HTML text, with font
 * size and colour looked up by resource key. The template's factory runs per item and resolves
 * those keys through FindResource, which checks the page's resources before the application's.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Mobility.ViewModels;
using Acr.UserDialogs;
using Refit;
using Plugin.Connectivity;
using Newtonsoft.Json;

using Mobility.ViewModels.Base;
using Mobility.Models.ItineraryPrice;
using Xamarin.Essentials;
using Xamarin.Forms.Xaml.Diagnostics;

namespace Mobility.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PriceDetailView : ContentPage
    {
        // Item template for the bulleted text lists: a bold bullet followed by HTML text.
        private DataTemplate CreateBulletItemTemplate()
        {
            // The factory builds a new grid for each item, so rows share no views.
            return new DataTemplate(() =>
            {
                var grid = new Grid();
                // Auto keeps the bullet column only as wide as the bullet, and Star gives the text
                // all remaining width.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

                var bulletLabel = new Label
                {
                    Text = "•",
                    FontAttributes = FontAttributes.Bold,
                    FontSize = (double)FindResource("MediumSize"),
                    TextColor = (Color)FindResource("Primary")
                };
                grid.Children.Add(bulletLabel);

                var textLabel = new Label();
                Grid.SetColumn(textLabel, 1);
                // Binding to "." shows the item itself, so each item is the text to display.
                textLabel.SetBinding(Label.TextProperty, ".");
                textLabel.TextType = TextType.Html;
                textLabel.FontSize = (double)FindResource("MediumSize");
                textLabel.TextColor = Color.Black;
                grid.Children.Add(textLabel);

                return grid;
            });
        }

        private object FindResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            // Reached only when the page's own resources lack the key.
            value = Application.Current.Resources[key];
            // OnPlatform<double> (the theme's sizes) converts implicitly to the running platform's value.
            return value is OnPlatform<double> size ? (double)size : value;
        }
    }
}
