/*
 * Builds, in code, the visual for one document item: a styled frame whose tap runs a command,
 * holding a three-column grid with a type icon, a description and a download icon. Every control
 * binds to the item's own binding context, except the tap command, which comes from the binding
 * context of docgallery. Styles, fonts and colours are looked up by key, first in the page's
 * resources and then in the application's.
 */
using Xamarin.Forms.Xaml;
using Xamarin.Forms;
using Xamarin.Forms.Shapes;
using Xamarin.Forms.PancakeView;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.CommunityToolkit.Converters;
using Xamarin.CommunityToolkit.Effects;
using FFImageLoading.Forms;

namespace Mobility.Views
{
    public partial class DocumentUploadView : ContentPage
    {
        private object LoadDocumentTemplate()
        {
            var frame = new PancakeView
            {
                Style = (Xamarin.Forms.Style)GetStaticResource("OnlineDocFrame")
            };

            // The command is read from docgallery's binding context, not the item's, while "."
            // passes the tapped item itself as the parameter.
            var tapGesture = new TapGestureRecognizer();
            tapGesture.SetBinding(TapGestureRecognizer.CommandProperty,
                new Binding("BindingContext.DownloadOrViewDocCommand", source: docgallery));
            tapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
            frame.GestureRecognizers.Add(tapGesture);

            var grid = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Auto }
                }
            };
            // Only the grid is hidden by DocVisibility; the frame around it stays in the layout.
            grid.SetBinding(VisualElement.IsVisibleProperty, new Binding("DocVisibility"));

            var typeIcon = new FontImageSource
            {
                FontFamily = (OnPlatform<string>)GetStaticResource("FontAwesomeSolid"),
                Size = 24,
                Color = (Color)GetStaticResource("Primary")
            };
            // The icon's glyph text comes from the item's doctypeimg value, drawn with the
            // FontAwesomeSolid font.
            typeIcon.SetBinding(FontImageSource.GlyphProperty, new Binding("doctypeimg"));

            var typeImage = new Image
            {
                Aspect = Aspect.AspectFit,
                HorizontalOptions = LayoutOptions.Start,
                Style = (Xamarin.Forms.Style)GetStaticResource("OnlineDocTypeImg"),
                VerticalOptions = LayoutOptions.Center,
                Source = typeIcon
            };
            Grid.SetColumn(typeImage, 0);
            grid.Children.Add(typeImage);

            var descriptionLabel = new Label
            {
                Style = (Xamarin.Forms.Style)GetStaticResource("OnlineDoclbl")
            };
            // The star-width middle column takes whatever space the two auto-sized icon columns
            // leave.
            Grid.SetColumn(descriptionLabel, 1);
            descriptionLabel.SetBinding(Label.TextProperty, new Binding("DocDesc"));

            // When DocDesc is null or empty, the trigger's setter binds the label text to
            // fileName, so the label falls back to the file name.
            var emptyDescriptionTrigger = new DataTrigger(typeof(Label))
            {
                Binding = new Binding("DocDesc", converter: new IsNullOrEmptyConverter()),
                Value = "true"
            };
            emptyDescriptionTrigger.Setters.Add(new Setter
            {
                Property = Label.TextProperty,
                Value = new Binding("fileName")
            });
            descriptionLabel.Triggers.Add(emptyDescriptionTrigger);
            grid.Children.Add(descriptionLabel);

            var downloadIcon = new Label
            {
                Style = (Xamarin.Forms.Style)GetStaticResource("OnlineDocDowIcon")
            };
            Grid.SetColumn(downloadIcon, 2);
            downloadIcon.SetBinding(Label.TextProperty, new Binding("UploadDocImg"));
            grid.Children.Add(downloadIcon);

            frame.Content = grid;

            // Each call builds a new control tree, so no two items share controls.
            return new ContentView
            {
                Content = frame
            };
        }

        /// <summary>
        /// Page resources win over application resources under the same key; a key found in neither
        /// yields null, which the Color cast above cannot unbox.
        /// </summary>
        private object GetStaticResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
                return value;
            return null;
        }
    }
}
