/*
 * Builds, in code, the visual for one passenger card: a bordered frame holding an expander. The
 * expander's header shows the passenger's name, an edit icon and an arrow, and its body shows a
 * separator and a list of caption and value rows. Values are bound by relative paths, so they
 * resolve against whatever passenger item the card gets as its BindingContext. The edit tap takes
 * its command from the surrounding layout's view model and passes the card's item as the
 * parameter. Colours are looked up through GetResourceColor, which checks the page's resources
 * before the application's.
 */
using FFImageLoading.Forms;
using Mobility.ViewModels;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mobility.Views
{
    public partial class PassengerDetailsView : ContentPage
    {
        /// <summary>
        /// Each call creates a new, independent tree with its own expander, trigger and bindings,
        /// so cards share no state beyond the handler and the "passangers" binding source.
        /// </summary>
        private object LoadPassengerTemplate()
        {
            var expander = new Expander { Padding = new Thickness(0) };
            expander.PropertyChanged += Expander_PropertyChanged;

            var nameLabel = new Label
            {
                FontSize = 18,
                TextColor = GetResourceColor("BlackColor"),
                VerticalOptions = LayoutOptions.Center
            };
            // The path is relative, so the text comes from the FullName of the card's item.
            nameLabel.SetBinding(Label.TextProperty, "FullName");

            var editTap = new TapGestureRecognizer();
            // Each card's BindingContext is the passenger item, so the edit command is read from
            // the view model of the "passangers" layout, which InitializeComponent creates before
            // any card is built.
            editTap.SetBinding(TapGestureRecognizer.CommandProperty,
                new Binding("BindingContext.EditPassangerCommand", source: passangers));
            // The "." path passes the whole bound passenger item, not one property, as the command
            // parameter.
            editTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");

            var editImage = new CachedImage
            {
                HeightRequest = 25,
                WidthRequest = 25,
                Source = "edit",
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(editImage, 1);
            editImage.GestureRecognizers.Add(editTap);

            var arrowImage = new CachedImage
            {
                HeightRequest = 25,
                WidthRequest = 25,
                Source = "downarrowSYVIDOR",
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(arrowImage, 2);

            // While this expander's IsExpanded is true, the setter turns the arrow 180 degrees.
            // When the condition stops holding, the trigger undoes the setter and the arrow goes
            // back to its default rotation.
            var arrowTrigger = new DataTrigger(typeof(CachedImage))
            {
                Binding = new Binding("IsExpanded", source: expander),
                Value = "True"
            };
            arrowTrigger.Setters.Add(new Setter { Property = VisualElement.RotationProperty, Value = 180d });
            arrowImage.Triggers.Add(arrowTrigger);

            // The name column takes all the width left after the two Auto columns, which each size
            // to their 25-unit icons.
            var header = new Grid
            {
                Margin = new Thickness(10),
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Auto }
                }
            };
            header.Children.Add(nameLabel);
            header.Children.Add(editImage);
            header.Children.Add(arrowImage);
            expander.Header = header;

            var separator = new BoxView
            {
                HeightRequest = 1,
                Color = GetResourceColor("Primary")
            };

            var details = new StackLayout
            {
                Padding = new Thickness(10),
                Spacing = 5
            };
            // Row 1 of the content grid, below the separator, which stays in the default row 0.
            Grid.SetRow(details, 1);

            details.Children.Add(new Label
            {
                FontAttributes = FontAttributes.Bold,
                FontSize = 16,
                Text = "Personal Details",
                TextColor = GetResourceColor("TextColor")
            });

            AddDetailRow(details, "Title:", new Binding("Title"));
            AddDetailRow(details, "First Name:", new Binding("Firstname"));
            AddDetailRow(details, "Middle Name:", new Binding("Middlename"));
            AddDetailRow(details, "Last Name:", new Binding("Lastname"));
            // The date is shown as day-month-year with dashes; for example, 5 March 1990 becomes
            // "05-03-1990".
            AddDetailRow(details, "Date of Birth:", new Binding("Dateofbirth", stringFormat: "{0:dd-MM-yyyy}"));
            AddDetailRow(details, "Gender:", new Binding("Gender"));
            AddDetailRow(details, "Relation:", new Binding("Relation"));

            // Row 0 is exactly 1 unit high to fit the 1-unit separator, and row 1 takes the rest.
            // RowSpacing 0 keeps the details flush against the line.
            var content = new Grid
            {
                RowSpacing = 0,
                RowDefinitions =
                {
                    new RowDefinition { Height = new GridLength(1) },
                    new RowDefinition { Height = GridLength.Star }
                }
            };
            content.Children.Add(separator);
            content.Children.Add(details);
            expander.Content = content;

            var frame = new Frame
            {
                Margin = new Thickness(0),
                Padding = new Thickness(0),
                BorderColor = GetResourceColor("Primary"),
                CornerRadius = 5f,
                HasShadow = false,
                Content = expander
            };

            var root = new Grid();
            root.Children.Add(frame);
            return root;
        }

        /// <summary>
        /// The two star columns split the row 1:2. For example, a 300-unit row gives the caption
        /// 100 units and the value 200 units.
        /// </summary>
        private void AddDetailRow(StackLayout details, string caption, Binding valueBinding)
        {
            var row = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) }
                }
            };

            row.Children.Add(new Label
            {
                Text = caption,
                TextColor = GetResourceColor("TextColor")
            });

            var valueLabel = new Label { TextColor = GetResourceColor("TextColor") };
            Grid.SetColumn(valueLabel, 1);
            // The caller's binding, including any string format, is applied as-is against the
            // card's item.
            valueLabel.SetBinding(Label.TextProperty, valueBinding);
            row.Children.Add(valueLabel);

            details.Children.Add(row);
        }

        /// <summary>
        /// Resources defined on the page win over application-level ones with the same key. The
        /// cast throws if the found value is not a Color, and the application lookup throws if the
        /// key is missing there too.
        /// </summary>
        private Color GetResourceColor(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out object value))
                return (Color)value;
            return (Color)Application.Current.Resources[key];
        }
    }
}
