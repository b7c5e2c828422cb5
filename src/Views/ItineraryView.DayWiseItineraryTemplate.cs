/*
 * Builds a day's itinerary entry in code as a grid: an icon in an auto-width left column spanning
 * three rows, and title, room and meal labels stacked in the remaining width. A single helper
 * creates each detail label, binding its text and visibility to the same path so an empty value
 * hides its row. The helper also adds a trigger that uppercases the text for one client code.
 * Styles are looked up in the page's resources first, then in the application's.
 */
using Xamarin.CommunityToolkit.Converters;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mobility.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ItineraryView : ContentPage
    {
        private object LoadDayWiseItineraryTemplate()
        {
            // Auto rows with zero spacing let a hidden label's row collapse without leaving a gap.
            var grid = new Grid
            {
                ColumnSpacing = 10d,
                RowSpacing = 0d,
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Star }
                },
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto }
                }
            };

            var iconLabel = new Label
            {
                VerticalOptions = LayoutOptions.Start,
                Style = GetResourceStyle("ItinFontIcon")
            };
            iconLabel.SetBinding(Label.TextProperty, "ItinFontIcon");
            Grid.SetColumn(iconLabel, 0);
            Grid.SetRow(iconLabel, 0);
            // Spanning all three rows keeps the icon beside the whole stack.
            Grid.SetRowSpan(iconLabel, 3);
            grid.Children.Add(iconLabel);

            var titleLabel = CreateDetailLabel("ItinBriefTitle", 0);
            // Long titles are cut at the end instead of wrapping, so they stay on one line.
            titleLabel.LineBreakMode = LineBreakMode.TailTruncation;
            grid.Children.Add(titleLabel);

            grid.Children.Add(CreateDetailLabel("RoomTypeWithDesc", 1));
            grid.Children.Add(CreateDetailLabel("MealDesc", 2));

            return grid;
        }

        private Label CreateDetailLabel(string path, int row)
        {
            var label = new Label
            {
                Style = GetResourceStyle("SubHeading")
            };
            Grid.SetColumn(label, 1);
            Grid.SetRow(label, row);
            // The converter yields false for null or empty values, which hides the label and
            // collapses its Auto row.
            label.SetBinding(VisualElement.IsVisibleProperty, new Binding(path, converter: new IsNotNullOrEmptyConverter()));
            label.SetBinding(Label.TextProperty, path);
            label.Triggers.Add(CreateClientCodeTrigger());
            return label;
        }

        private DataTrigger CreateClientCodeTrigger()
        {
            var trigger = new DataTrigger(typeof(Label))
            {
                Binding = new Binding("BindingContext.ClientCode", source: ItemsListView),
                Value = "IXVAVIA"
            };
            trigger.Setters.Add(new Setter
            {
                Property = Label.TextTransformProperty,
                Value = TextTransform.Uppercase
            });
            return trigger;
        }

        private Xamarin.Forms.Style GetResourceStyle(string key)
        {
            // The cast throws if the found resource is not a Style.
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                return (Xamarin.Forms.Style)value;
            }

            return (Xamarin.Forms.Style)Application.Current.Resources[key];
        }
    }
}
