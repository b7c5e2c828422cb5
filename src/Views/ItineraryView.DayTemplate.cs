namespace Mobility.Views {
    using Xamarin.Forms;
    using Xamarin.Forms.Internals;
    using SkiaSharp.Views.Forms;
    
    
    public partial class ItineraryView : Xamarin.Forms.ContentPage {
        
        /// <summary>
        /// Builds one day row of the itinerary list in code: a date column, a timeline column, the
        /// day's items, and an icon column.
        /// </summary>
        private object LoadItineraryItemTemplate() {
            var dayLabel = new Label();
            var itinDate = new Label();
            var dateStack = new StackLayout();
            var dayTitleLabel = new Label();
            var briefItineraryStack = new StackLayout();
            var dayGrid = new Grid();
            var firstLine = new BoxView();
            var remainLine = new BoxView();
            var lastLine = new BoxView();
            var circleCanvas = new SKCanvasView();
            var chevronIcon = new FontImageSource();
            var chevronImage = new Image();
            var rowGrid = new Grid();
            var itemView = new ContentView();

            // Each row gets its own name scope, so "itinDate" is unique per row, not per page.
            var nameScope = new NameScope();
            NameScope.SetNameScope(itemView, nameScope);
            ((INameScope)nameScope).RegisterName("itinDate", itinDate);
            if (itinDate.StyleId == null)
                itinDate.StyleId = "itinDate";

            var tapGesture = new TapGestureRecognizer();
            // The row's context is the day item, so the command is read from the list's view
            // model. The tap then passes the day item as the parameter.
            tapGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.GetMoredetailCommand", source: ItemsListView));
            tapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
            itemView.GestureRecognizers.Add(tapGesture);

            rowGrid.Padding = new OnIdiom<Thickness> { Phone = new Thickness(8, 0), Tablet = new Thickness(16, 0) };
            // Star shares split the free width 0.25 to 1. With 500 units to spare, the date column
            // gets 100 and the day details 400. The timeline column is sized to its content and
            // the icon column is fixed at 15.
            rowGrid.SetValue(Grid.ColumnDefinitionsProperty, new ColumnDefinitionCollectionTypeConverter().ConvertFromInvariantString("0.25*,Auto,*,15"));
            rowGrid.ColumnSpacing = 0;

            var commonStates = new VisualStateGroup { Name = "CommonStates" };
            commonStates.States.Add(new VisualState { Name = "Normal" });
            var selectedState = new VisualState { Name = "Selected" };
            // The selected row is about 60% opaque black.
            selectedState.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = Color.FromHex("#99000000") });
            commonStates.States.Add(selectedState);
            VisualStateManager.GetVisualStateGroups(rowGrid).Add(commonStates);

            Grid.SetColumn(dateStack, 0);
            dateStack.HorizontalOptions = LayoutOptions.FillAndExpand;
            dateStack.Orientation = StackOrientation.Vertical;
            dateStack.VerticalOptions = LayoutOptions.StartAndExpand;

            Grid.SetRow(dayLabel, 0);
            Grid.SetColumn(dayLabel, 0);
            dayLabel.Style = (Style)GetStaticResource("DateTitle");
            dayLabel.SetBinding(Label.TextProperty, "dayNo", stringFormat: "Day {0}");
            // These triggers read ClientCode from the list's view model, so one item template
            // styles rows differently per client.
            var dayLabelTrigger = new DataTrigger(typeof(Label)) {
                Binding = new Binding("BindingContext.ClientCode", source: ItemsListView),
                Value = "PELLADEX"
            };
            dayLabelTrigger.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = GetStaticResource("Primary") });
            dayLabel.Triggers.Add(dayLabelTrigger);
            dateStack.Children.Add(dayLabel);

            Grid.SetRow(itinDate, 1);
            Grid.SetColumn(itinDate, 0);
            itinDate.Margin = new Thickness(0, 0, 0, 16);
            itinDate.FontSize = 13;
            itinDate.LineBreakMode = LineBreakMode.WordWrap;
            itinDate.Style = (Style)GetStaticResource("DateLabel");
            itinDate.SetBinding(Label.TextProperty, "BriefItinFromDate");
            itinDate.TextColor = (Color)GetStaticResource("TextColor");
            // For this client code the date shows upper-case; other codes keep the bound text.
            var itinDateTrigger = new DataTrigger(typeof(Label)) {
                Binding = new Binding("BindingContext.ClientCode", source: ItemsListView),
                Value = "IXVAVIA"
            };
            itinDateTrigger.Setters.Add(new Setter { Property = Label.TextTransformProperty, Value = TextTransform.Uppercase });
            itinDate.Triggers.Add(itinDateTrigger);
            dateStack.Children.Add(itinDate);
            rowGrid.Children.Add(dateStack);

            Grid.SetColumn(dayGrid, 2);
            dayGrid.SetValue(Grid.RowDefinitionsProperty, new RowDefinitionCollectionTypeConverter().ConvertFromInvariantString("Auto,Auto"));

            dayTitleLabel.Style = (Style)GetStaticResource("DateTitle");
            dayTitleLabel.Margin = new Thickness(10, 0, 0, 15);
            dayTitleLabel.SetBinding(Label.TextProperty, "dayTitle");
            // Two triggers set the same colour property, one per client code. Any other code keeps
            // the style's colour.
            var dayTitleUpperTrigger = new DataTrigger(typeof(Label)) {
                Binding = new Binding("BindingContext.ClientCode", source: ItemsListView),
                Value = "IXVAVIA"
            };
            dayTitleUpperTrigger.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = GetStaticResource("TextColor") });
            dayTitleUpperTrigger.Setters.Add(new Setter { Property = Label.TextTransformProperty, Value = TextTransform.Uppercase });
            dayTitleLabel.Triggers.Add(dayTitleUpperTrigger);
            var dayTitlePrimaryTrigger = new DataTrigger(typeof(Label)) {
                Binding = new Binding("BindingContext.ClientCode", source: ItemsListView),
                Value = "PELLADEX"
            };
            dayTitlePrimaryTrigger.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = GetStaticResource("Primary") });
            dayTitleLabel.Triggers.Add(dayTitlePrimaryTrigger);
            dayGrid.Children.Add(dayTitleLabel);

            Grid.SetRow(briefItineraryStack, 1);
            // The day's filterBriefItinerary entries are drawn as a stack by
            // LoadDayWiseItineraryTemplate.
            briefItineraryStack.SetBinding(BindableLayout.ItemsSourceProperty, "filterBriefItinerary");
            briefItineraryStack.Spacing = 10;
            briefItineraryStack.Style = (Style)GetStaticResource("ItinCpntStck");
            BindableLayout.SetItemTemplate(briefItineraryStack, new DataTemplate(LoadDayWiseItineraryTemplate));
            dayGrid.Children.Add(briefItineraryStack);
            rowGrid.Children.Add(dayGrid);

            // Three line pieces share column 1, and the item's visibility flags choose which one
            // shows. The first starts 10 units down and fills the rest of the row. The last starts
            // 10 units above the row and stays at the top.
            Grid.SetColumn(firstLine, 1);
            firstLine.Margin = new Thickness(0, 10, 0, 0);
            firstLine.SetBinding(VisualElement.IsVisibleProperty, "FirstVisibility");
            firstLine.Style = (Style)GetStaticResource("VerticalLine");
            firstLine.VerticalOptions = LayoutOptions.FillAndExpand;
            rowGrid.Children.Add(firstLine);

            Grid.SetColumn(remainLine, 1);
            remainLine.SetBinding(VisualElement.IsVisibleProperty, "RemainVisibility");
            remainLine.Style = (Style)GetStaticResource("VerticalLine");
            rowGrid.Children.Add(remainLine);

            Grid.SetColumn(lastLine, 1);
            lastLine.Margin = new Thickness(0, -10, 0, 0);
            lastLine.SetBinding(VisualElement.IsVisibleProperty, "LastVisibility");
            lastLine.Style = (Style)GetStaticResource("VerticalLine");
            lastLine.VerticalOptions = LayoutOptions.Start;
            rowGrid.Children.Add(lastLine);

            // Added after the lines, so the circle draws over them.
            Grid.SetColumn(circleCanvas, 1);
            circleCanvas.HorizontalOptions = LayoutOptions.Start;
            circleCanvas.PaintSurface += OnCanvasViewPaintSurface;
            circleCanvas.Style = (Style)GetStaticResource("SkCircle");
            circleCanvas.VerticalOptions = LayoutOptions.Start;
            rowGrid.Children.Add(circleCanvas);

            Grid.SetColumn(chevronImage, 3);
            chevronImage.Margin = new Thickness(0, 5, 0, 0);
            chevronImage.HorizontalOptions = LayoutOptions.End;
            chevronImage.VerticalOptions = LayoutOptions.Start;
            // The resource must be an OnPlatform<string>; any other type throws here.
            chevronIcon.FontFamily = (OnPlatform<string>)GetStaticResource("FontAwesomeSolid");
            chevronIcon.Glyph = "\uF054";
            chevronIcon.Color = new Color(0.26274511218070984, 0.27450981736183167, 0.30980393290519714, 1);
            chevronImage.Source = chevronIcon;
            rowGrid.Children.Add(chevronImage);

            itemView.Content = rowGrid;
            return itemView;
        }

        /// <summary>
        /// Looks in the page's own resources first, then the application's. A key found in neither
        /// throws.
        /// </summary>
        private object GetStaticResource(string key) {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            return Application.Current.Resources[key];
        }
    }
}
