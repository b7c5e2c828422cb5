using Mobility.Extensions;
using Xamarin.CommunityToolkit.Effects;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace Mobility.Views
{
    public partial class BookingFormView : ContentPage
    {
        private sealed partial class bq
        {
            internal object LoadDataTemplate()
            {
                var grid = new Grid
                {
                    ColumnDefinitions = new ColumnDefinitionCollection
                    {
                        new ColumnDefinition { Width = GridLength.Star },
                        new ColumnDefinition { Width = GridLength.Auto }
                    },
                    Margin = new Thickness(0, 0),
                    Padding = new Thickness(5),
                    MinimumHeightRequest = 40
                };
                // A missing "Primary" key returns null, and the cast to the Color value type then
                // throws, so the resource must exist.
                grid.BackgroundColor = (Color)FindResource("Primary");

                var tap = new TapGestureRecognizer();
                // The command lives on the page's binding context, not the row's, so the binding
                // goes through the element named "DALVEVEX" found in an enclosing name scope; if none
                // is found the source is null and tapping does nothing.
                tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.GoToPassengerCommand", source: FindByName("DALVEVEX")));
                // "." passes the row's own binding context, the passenger item, as the command
                // parameter.
                tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
                grid.GestureRecognizers.Add(tap);

                var nameLabel = new Label
                {
                    Margin = new Thickness(10, 0, 0, 0),
                    FontSize = 18,
                    VerticalOptions = LayoutOptions.Center
                };
                Grid.SetColumn(nameLabel, 0);
                nameLabel.SetBinding(Label.TextProperty, new Binding("Name"));
                nameLabel.FontFamily = (string)FindResource("TitleBold");
                nameLabel.TextColor = Color.White;
                grid.Children.Add(nameLabel);

                var arrow = new Image
                {
                    HeightRequest = 35,
                    Rotation = 270
                };
                Grid.SetColumn(arrow, 1);
                arrow.SetValue(IconTintColorEffect.TintColorProperty, Color.White);
                // Rotating the down arrow by 270 degrees makes it point right.
                arrow.Source = (ImageSource)((IMarkupExtension)new ImageExtension { Source = "downarrow" }).ProvideValue(null);
                grid.Children.Add(arrow);

                return grid;
            }

            private object FindByName(string name)
            {
                // The first enclosing element whose name scope holds the name wins, so nearer
                // scopes shadow outer ones.
                foreach (var parent in parentValues)
                {
                    if (parent is BindableObject bindable)
                    {
                        var scope = NameScope.GetNameScope(bindable);
                        var found = scope?.FindByName(name);
                        if (found != null)
                            return found;
                    }
                }
                return null;
            }

            /// <summary>
            /// Enclosing elements are searched before application resources, so a page-level key
            /// overrides an app-wide one; null means the key was found nowhere.
            /// </summary>
            private object FindResource(string key)
            {
                foreach (var parent in parentValues)
                {
                    if (parent is VisualElement element && element.Resources != null && element.Resources.TryGetValue(key, out var value))
                        return value;
                }
                if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out var appValue))
                    return appValue;
                return null;
            }
        }
    }
}
