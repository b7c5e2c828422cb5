/*
 * Builds the row layout for the day-wise itinerary list as a DataTemplate whose factory creates a
 * fresh two-column Grid for each row. The left column holds a timeline of an icon above a vertical
 * line. The right column stacks title, HTML description, supplier notes, class of travel and an
 * own-arrangement notice. All text and visibility bindings use paths on the row item, except two
 * triggers that read the ClientCode of the daywiseitinerary element. Styles, colours and the
 * converter come from Application.Current.Resources.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mobility.Views
{
    public partial class ItineraryDayWIseView : ContentPage
    {
        /// <summary>
        /// The expression-bodied property returns a new DataTemplate on every read. The lambda runs
        /// each time a row view is created, so no views are shared between rows. Each resource key
        /// must exist with the cast type, or building the row throws.
        /// </summary>
        DataTemplate ComponentTemplate => new DataTemplate(() =>
        {
            var fontIcon = new Label()
            {
                Style = (Xamarin.Forms.Style)Application.Current.Resources["ItinFontIcon"]
            };
            // The icon glyph comes from the row's ItinFontIcon value, and the ItinFontIcon style
            // sets how it renders.
            fontIcon.SetBinding(Label.TextProperty, "ItinFontIcon");

            var verticalLine = new BoxView()
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Style = (Xamarin.Forms.Style)Application.Current.Resources["VerticalLine"],
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            verticalLine.SetBinding(VisualElement.IsVisibleProperty, "IsLast");

            var timelineStack = new StackLayout()
            {
                BackgroundColor = (Color)Application.Current.Resources["WhiteColor"],
                Style = (Xamarin.Forms.Style)Application.Current.Resources["VertTimeLineStck"],
                Children =
                {
                     fontIcon,
                     verticalLine
                }
            };
            // The first column is Auto width, so it sizes to the timeline stack. The second is
            // Star and takes all the remaining width for the details.
            var grid = new Grid
            {
                ColumnDefinitions = 
                {
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Star }
                },
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            // The column is an attached property, so it can be set before or after the child is
            // added.
            Grid.SetColumn(timelineStack, 0);
            grid.Children.Add(timelineStack);

            var detailsStack = new StackLayout()
            {
                Style = (Xamarin.Forms.Style)Application.Current.Resources["ItinDetailStck"]
            };
            // The details stack goes into the grid only after all its labels are built, just
            // before the template returns.
            Grid.SetColumn(detailsStack, 1);
            detailsStack.VerticalOptions = LayoutOptions.FillAndExpand;

            var titleLabel = new Label()
            {
                Style = (Xamarin.Forms.Style)Application.Current.Resources["CpntTitle"],
                Triggers =
                    {
                        new DataTrigger(typeof(Label))
                        {
                            // The binding's source is the page element daywiseitinerary, not the
                            // row item, so this reads the ClientCode of that element's
                            // BindingContext; the trigger fires only when it equals "PELLADEX"
                            // exactly.
                            Binding = new Binding("BindingContext.ClientCode", source: daywiseitinerary),
                            Value = "PELLADEX",
                            Setters = { new Setter
                            {
                                Property = Label.TextColorProperty,
                                Value = Application.Current.Resources["Primary"]
                            },
                            new Setter
                            {
                                Property = Label.FontFamilyProperty,
                                Value = Application.Current.Resources["TitleRegular"]
                            }

                            }
                        }
                    }
            };
            // The title text binds to cpntTitle. The trigger above only changes its colour and
            // font family.
            titleLabel.SetBinding(Label.TextProperty, "cpntTitle");
            detailsStack.Children.Add(titleLabel);

            // The description uses the plugin's HTML label rather than a plain Label, so cpntDesc
            // is shown through that control.
            var descriptionLabel = new LabelHtml.Forms.Plugin.Abstractions.HtmlLabel()
            {
                Style = (Xamarin.Forms.Style)Application.Current.Resources["CpntDesc"]
            };
            descriptionLabel.SetBinding(Label.TextProperty, "cpntDesc");
            descriptionLabel.VerticalOptions = LayoutOptions.FillAndExpand;
            detailsStack.Children.Add(descriptionLabel);

            // IsVisible starts false. The trigger's setter overrides it only while its condition
            // holds, and the label falls back to hidden when the condition stops holding.
            var supplierNotesLabel = new Label()
            {
                Style = (Xamarin.Forms.Style)Application.Current.Resources["CpntDesc"],
                IsVisible = false,
                Triggers =
                    {
                        new DataTrigger(typeof(Label))
                        {
                            // Same page-level ClientCode check as the title trigger: the notes
                            // start hidden and appear only for "PELLADEX".
                            Binding = new Binding("BindingContext.ClientCode", source: daywiseitinerary),
                            Value = "PELLADEX",
                            Setters = { new Setter
                            {
                                Property = VisualElement.IsVisibleProperty,
                                Value = true
                            }
                            }
                        }
                    }
            };
            supplierNotesLabel.SetBinding(Label.TextProperty, "suppl_Notes");
            detailsStack.Children.Add(supplierNotesLabel);

            var classOfTravelLabel = new Label()
            {
                Style = (Xamarin.Forms.Style)Application.Current.Resources["CpntDesc"]
            };
            // The text goes through the converter taken from resources before display. Visibility
            // has its own binding on the next line, so both the converted text and the flag decide
            // what shows.
            classOfTravelLabel.SetBinding(Label.TextProperty, new Binding("classOfTravel_Desc", converter: (IValueConverter)Application.Current.Resources["XXXXValueToEmptyConverter"]));
            classOfTravelLabel.SetBinding(VisualElement.IsVisibleProperty, "classOfTravelDescVisible");
            detailsStack.Children.Add(classOfTravelLabel);

            // The text is fixed in code. Only its visibility depends on the row, through
            // OwnArrangementInd.
            var ownArrangementLabel = new Label()
            {
                Style = (Xamarin.Forms.Style)Application.Current.Resources["CpntDesc"],
                Text = "Under your own arrangements.",
                TextColor = (Color)Application.Current.Resources["Primary"]
            };
            ownArrangementLabel.SetBinding(VisualElement.IsVisibleProperty, "OwnArrangementInd");
            detailsStack.Children.Add(ownArrangementLabel);

            grid.Children.Add(detailsStack);
        
            // The grid is the root view of one row.
            return grid;
        });
    }
}
