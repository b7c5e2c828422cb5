/*
 * Builds the visual tree for one stay card in code: a rounded card with an image and a dark
 * overlay showing the departure date, name, number of nights, room type and meal basis.
 * LoadStayTemplate returns a new root Grid on every call. Item fields bind through the
 * BindingContext each element inherits. Page-level values (the tap command, the client code and
 * the image height) bind through the list view's own BindingContext. FindResource looks up styles
 * and converters in the page's resources first, then the application's.
 */
using FFImageLoading.Cache;
using FFImageLoading.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.PancakeView;
using Xamarin.Forms.Xaml;

namespace Mobility.Views
{
    public partial class AccommodationView : ContentPage
    {
        /// <summary>
        /// Nothing is cached between calls, so each call yields an independent card whose elements
        /// share only the list view reference and the resolved resources.
        /// </summary>
        internal object LoadStayTemplate()
        {
            // The page-level bindings below use the list view as source.
            var accomodationListView = AccomodationListView;

            var root = new Grid();
            var card = new PancakeView();
            var content = new Grid();
            var image = new CachedImage();
            var overlay = new Grid();
            var headerGrid = new Grid();
            var depDateLabel = new Label();
            var nameLabel = new Label();
            var detailsGrid = new Grid();
            var noOfNightsLabel = new Label();
            var roomTypeLabel = new Label();
            var mealBasisLabel = new Label();

            // The scope is attached to this call's root, so the three names below are registered
            // once per card and never collide with another card's names. StyleId is filled only
            // when it is still null.
            var nameScope = new NameScope();
            NameScope.SetNameScope(root, nameScope);
            ((INameScope)nameScope).RegisterName("noofnights", noOfNightsLabel);
            if (noOfNightsLabel.StyleId == null)
                noOfNightsLabel.StyleId = "noofnights";
            ((INameScope)nameScope).RegisterName("roomtype", roomTypeLabel);
            if (roomTypeLabel.StyleId == null)
                roomTypeLabel.StyleId = "roomtype";
            ((INameScope)nameScope).RegisterName("lunchtype", mealBasisLabel);
            if (mealBasisLabel.StyleId == null)
                mealBasisLabel.StyleId = "lunchtype";

            var tapGestureRecognizer = new TapGestureRecognizer();
            // The item's own context has no command, so the command is read from the list view's
            // BindingContext. The "." binding on the next line passes the tapped item itself as
            // the parameter.
            tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.GetMoreOrLessCommand", source: accomodationListView));
            tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
            root.GestureRecognizers.Add(tapGestureRecognizer);

            card.CornerRadius = new CornerRadius(5);
            card.IsClippedToBounds = true;
            // ProvideValue is called directly with a null service provider, so the markup
            // extension turns its blur radius of 5 into a DropShadow.
            card.Shadow = ((IMarkupExtension<DropShadow>)new ShadowMarkupExtension { BlurRadius = 5f }).ProvideValue(null);
            card.Margin = new Thickness(5);

            // When ClientCode equals "SYVIDOR", this trigger overrides the radius of 5 set above
            // with square corners; when the value stops matching, the radius of 5 returns.
            var syvidorTrigger = new DataTrigger(typeof(PancakeView))
            {
                Binding = new Binding("BindingContext.ClientCode", source: accomodationListView),
                Value = "SYVIDOR"
            };
            syvidorTrigger.Setters.Add(new Setter { Property = PancakeView.CornerRadiusProperty, Value = new CornerRadius(0) });
            card.Triggers.Add(syvidorTrigger);

            // A DataTrigger matches a single value, so a second client code needs its own trigger
            // with the same setter.
            var prinebexTrigger = new DataTrigger(typeof(PancakeView))
            {
                Binding = new Binding("BindingContext.ClientCode", source: accomodationListView),
                Value = "PRINEBEX"
            };
            prinebexTrigger.Setters.Add(new Setter { Property = PancakeView.CornerRadiusProperty, Value = new CornerRadius(0) });
            card.Triggers.Add(prinebexTrigger);

            content.RowSpacing = 8;

            // The image and the overlay both sit in row 0 of a grid with no row definitions. The
            // overlay is added later, so it is drawn on top of the image.
            Grid.SetRow(image, 0);
            image.Aspect = Aspect.AspectFill;
            image.CacheType = CacheType.All;
            image.DownsampleToViewSize = true;
            image.SetValue(CachedImage.LoadingPlaceholderProperty, new FFImageLoading.Forms.ImageSourceConverter().ConvertFromInvariantString("loading_placeholder"));
            image.SetBinding(CachedImage.SourceProperty, new Binding("imagePath"));
            // The height comes from the page-level ImageHeight rather than from the item, and the
            // overlay stretches over that same row.
            image.SetBinding(VisualElement.HeightRequestProperty, new Binding("BindingContext.ImageHeight", source: accomodationListView));
            image.Style = (Xamarin.Forms.Style)FindResource("StayImage");
            content.Children.Add(image);

            Grid.SetRow(overlay, 0);
            overlay.Margin = new Thickness(0);
            // Phones get 8 units of padding and tablets 16; any other idiom falls through to a
            // zero Thickness.
            overlay.Padding = Device.Idiom == TargetIdiom.Phone
                ? new Thickness(8)
                : Device.Idiom == TargetIdiom.Tablet ? new Thickness(16) : default(Thickness);
            // Black at about half opacity keeps the white-on-image text readable over any photo.
            overlay.BackgroundColor = new Color(0, 0, 0, 0.501960813999176);
            // The Auto row holds the header at the top. The star row takes the remaining height,
            // where detailsGrid's End alignment pins the details to the bottom.
            overlay.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            overlay.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            Grid.SetRow(headerGrid, 0);
            headerGrid.Margin = new Thickness(0);
            headerGrid.Padding = new Thickness(0);
            headerGrid.HorizontalOptions = LayoutOptions.StartAndExpand;
            headerGrid.RowSpacing = 0;
            headerGrid.VerticalOptions = LayoutOptions.Start;

            Grid.SetRow(depDateLabel, 0);
            depDateLabel.Margin = new Thickness(0);
            depDateLabel.Padding = new Thickness(0);
            depDateLabel.Style = (Xamarin.Forms.Style)FindResource("StayDepDate");
            depDateLabel.SetBinding(Label.TextProperty, new Binding("depDateFormat"));
            headerGrid.Children.Add(depDateLabel);

            Grid.SetRow(nameLabel, 1);
            nameLabel.Margin = new Thickness(0);
            nameLabel.Padding = new Thickness(0);
            nameLabel.Style = (Xamarin.Forms.Style)FindResource("StayName");
            nameLabel.SetBinding(Label.TextProperty, new Binding("cpntName"));
            headerGrid.Children.Add(nameLabel);

            overlay.Children.Add(headerGrid);

            Grid.SetRow(detailsGrid, 1);
            detailsGrid.HorizontalOptions = LayoutOptions.StartAndExpand;
            detailsGrid.RowSpacing = 0;
            detailsGrid.VerticalOptions = LayoutOptions.End;

            Grid.SetRow(noOfNightsLabel, 0);
            noOfNightsLabel.Style = (Xamarin.Forms.Style)FindResource("StayNoNight");
            // The raw noOfNights value is passed through the SingularPluralConverter resource
            // before it is displayed.
            noOfNightsLabel.SetBinding(Label.TextProperty, new Binding("noOfNights", converter: (IValueConverter)FindResource("SingularPluralConverter")));
            detailsGrid.Children.Add(noOfNightsLabel);

            Grid.SetRow(roomTypeLabel, 1);
            // Long room types are cut at the end instead of wrapping and pushing the card taller.
            roomTypeLabel.LineBreakMode = LineBreakMode.TailTruncation;
            roomTypeLabel.Style = (Xamarin.Forms.Style)FindResource("RoomTypeDesc");
            roomTypeLabel.SetBinding(Label.TextProperty, new Binding("RoomType"));
            detailsGrid.Children.Add(roomTypeLabel);

            Grid.SetRow(mealBasisLabel, 2);
            // Visibility and text both bind to mealBasis_Desc. Whether the label shows depends on
            // what the StringNullOrEmpty converter returns for that same value.
            mealBasisLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("mealBasis_Desc", converter: (IValueConverter)FindResource("StringNullOrEmpty")));
            mealBasisLabel.LineBreakMode = LineBreakMode.TailTruncation;
            mealBasisLabel.Style = (Xamarin.Forms.Style)FindResource("MealBasisDesc");
            mealBasisLabel.SetBinding(Label.TextProperty, new Binding("mealBasis_Desc"));
            detailsGrid.Children.Add(mealBasisLabel);

            overlay.Children.Add(detailsGrid);
            content.Children.Add(overlay);
            card.Content = content;
            // The card is wrapped in root so the tap recognizer covers the card's margin area as
            // well.
            root.Children.Add(card);
            return root;
        }

        /// <summary>
        /// Searches the page's resources, then the application's. The result is null if the key
        /// is missing, so the casts at the call sites then give null styles or converters rather
        /// than throwing.
        /// </summary>
        object FindResource(string key)
        {
            // Page resources are checked first, so a page key shadows an application key with the
            // same name.
            if (Resources.TryGetValue(key, out var resource))
                return resource;
            // The null check on Application.Current lets the lookup fall through to null when no
            // application object exists.
            if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out var appResource))
                return appResource;
            return null;
        }
    }
}
