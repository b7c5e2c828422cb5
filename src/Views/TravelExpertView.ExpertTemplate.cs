/*
 * Builds, in code, the item template for the page's travel-expert list, so each bound item gets
 * its own view tree when the template's factory runs. CreateExpertTemplate composes two
 * alternative layouts from the item's ImagePath, ExpertName, EmailId, ContactNumber and ExpertText
 * properties and leans on the helpers below for the rest. CreateClientTrigger switches layouts on
 * the page's ClientCode. CreateTap wires the mail and phone rows to commands on the page's binding
 * context, with the item as parameter. CreateIcon and FindResource resolve icons, styles, colours
 * and fonts while each item's views are built, and a missing resource key yields a default rather
 * than an error.
 */
using System.ComponentModel;

using Xamarin.Forms;
using Xamarin.Forms.PancakeView;
using Mobility.ViewModels;


using FFImageLoading.Forms;
using FFImageLoading.Transformations;
using Xamarin.Essentials;
using Xamarin.CommunityToolkit.Converters;
using Xamarin.Forms.Xaml;
using Mobility.Extensions;
using Mobility.Models.DashBoard;

namespace Mobility.Views
{
    // Learn more about making custom code visible in the Xamarin.Forms previewer
    // by visiting https://aka.ms/xamarinforms-previewer
    [DesignTimeVisible(false)]
    public partial class TravelExpertView : ContentPage
    {
        /// <summary>
        /// Returns a template whose factory builds a fresh view tree, with new triggers and
        /// setters, for every item; items share only the page-level bindings used by the triggers
        /// and taps.
        /// </summary>
        private DataTemplate CreateExpertTemplate()
        {
            // Each item carries two alternative layouts stacked in one cell of a root Grid: the
            // full profile card and the compact banner. Only one is visible at a time, chosen by
            // the page's ClientCode through triggers. For "SYVIDOR" and "PRINEBEX" the card hides and the
            // banner shows. Any other code, or none, shows the card. "TELVELOR" keeps the card but
            // hides the photo.
            return new DataTemplate(() =>
            {
                // Full profile card
                var profileImage = new CachedImage
                {
                    Aspect = Aspect.AspectFill,
                    DownsampleToViewSize = true,
                    ErrorPlaceholder = "eprofile.jpg",
                    LoadingPlaceholder = "eprofile.jpg",
                    Style = FindResource<Xamarin.Forms.Style>("ProfilePic"),
                    HorizontalOptions = LayoutOptions.Center,
                    HeightRequest = 200,
                    WidthRequest = 200
                };
                // While the item's ImagePath loads, or if it fails, the eprofile.jpg placeholder
                // shows instead. DownsampleToViewSize decodes the picture at the 200 by 200
                // request rather than at its full size.
                profileImage.SetBinding(CachedImage.SourceProperty, "ImagePath");
                // Crops the square 200x200 image to a circle.
                profileImage.Transformations.Add(new CircleTransformation());

                // A CornerRadius of 100 is half the 200 image size, so the shadowed frame follows
                // the circular photo, and the 1-unit padding leaves a thin edge around it.
                var profileImageFrame = new PancakeView
                {
                    Shadow = ((IMarkupExtension<DropShadow>)new ShadowMarkupExtension { BlurRadius = 10f }).ProvideValue(null),
                    HorizontalOptions = LayoutOptions.Center,
                    Padding = new Thickness(1),
                    CornerRadius = new CornerRadius(100),
                    Content = profileImage
                };
                // Hides the photo frame only for client "TELVELOR". The name, contacts and text stay
                // visible.
                profileImageFrame.Triggers.Add(CreateClientTrigger("TELVELOR",
                    new Setter { Property = VisualElement.IsVisibleProperty, Value = false }));

                var nameLabel = new Label
                {
                    Style = FindResource<Xamarin.Forms.Style>("NameLbl"),
                    TextColor = FindResource<Color>("Primary"),
                    HorizontalOptions = LayoutOptions.Center
                };
                nameLabel.SetBinding(Label.TextProperty, "ExpertName");

                var mailImage = new Image
                {
                    BackgroundColor = Color.White,
                    HorizontalOptions = LayoutOptions.Start,
                    Source = CreateIcon("Mail"),
                    Style = FindResource<Xamarin.Forms.Style>("ImageButton")
                };

                // CharacterWrap lets a long address with no spaces break at any character, capped
                // at four lines.
                var txtEmailId = new Label
                {
                    StyleId = "txtEmailId",
                    LineBreakMode = LineBreakMode.CharacterWrap,
                    MaxLines = 4,
                    Style = FindResource<Xamarin.Forms.Style>("ProfileDetail")
                };
                // The icon sits in column 0 by default and the address in column 1. Both columns
                // are Auto, so the pair sizes to its content and centres as one unit.
                Grid.SetColumn(txtEmailId, 1);
                txtEmailId.SetBinding(Label.TextProperty, "EmailId");

                var mailGrid = new Grid
                {
                    HorizontalOptions = LayoutOptions.Center,
                    ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = GridLength.Auto },
                        new ColumnDefinition { Width = GridLength.Auto }
                    }
                };
                // The whole mail row, icon included, collapses when EmailId is null or empty, so
                // no empty tap target is left on the card.
                mailGrid.SetBinding(VisualElement.IsVisibleProperty, new Binding("EmailId", converter: new IsNotNullOrEmptyConverter()));
                // A tap runs the page view model's mail command with this item as parameter; see
                // CreateTap.
                mailGrid.GestureRecognizers.Add(CreateTap("BindingContext.MailTourExpertCommand"));
                mailGrid.Children.Add(mailImage);
                mailGrid.Children.Add(txtEmailId);

                var phoneImage = new Image
                {
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.Center,
                    Source = CreateIcon("Phone"),
                    Style = FindResource<Xamarin.Forms.Style>("ImageButton")
                };

                var txtContNo = new Label
                {
                    StyleId = "txtContNo",
                    LineBreakMode = LineBreakMode.CharacterWrap,
                    VerticalOptions = LayoutOptions.Center,
                    Style = FindResource<Xamarin.Forms.Style>("ProfileDetail")
                };
                Grid.SetColumn(txtContNo, 1);
                txtContNo.SetBinding(Label.TextProperty, "ContactNumber");

                var phoneGrid = new Grid
                {
                    HorizontalOptions = LayoutOptions.Center,
                    ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = GridLength.Auto },
                        new ColumnDefinition { Width = GridLength.Auto }
                    }
                };
                // Same rule as the mail row: no ContactNumber, no phone row and no call target.
                phoneGrid.SetBinding(VisualElement.IsVisibleProperty, new Binding("ContactNumber", converter: new IsNotNullOrEmptyConverter()));
                phoneGrid.GestureRecognizers.Add(CreateTap("BindingContext.CallTourExpertCommand"));
                phoneGrid.Children.Add(phoneImage);
                phoneGrid.Children.Add(txtContNo);

                // Stacks name, mail row and phone row in that order under the photo.
                var detailStack = new StackLayout();
                Grid.SetRow(detailStack, 0);
                Grid.SetColumn(detailStack, 1);
                detailStack.Children.Add(nameLabel);
                detailStack.Children.Add(mailGrid);
                detailStack.Children.Add(phoneGrid);

                // ExpertText is rendered as HTML markup, so tags in it format the text rather than
                // appear literally.
                var expertTextLabel = new Label
                {
                    Margin = new Thickness(0, 10),
                    Padding = new Thickness(0),
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    TextType = TextType.Html,
                    FontFamily = FindResource<string>("TextRegular")
                };
                expertTextLabel.SetBinding(Label.TextProperty, "ExpertText");

                var cardStack = new StackLayout
                {
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    BackgroundColor = FindResource<Color>("WhiteColor")
                };
                // The card reads top to bottom: photo, contact details, then the expert's text.
                cardStack.Children.Add(profileImageFrame);
                cardStack.Children.Add(detailStack);
                cardStack.Children.Add(expertTextLabel);

                var profileCard = new PancakeView
                {
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    Padding = new Thickness(10, 20, 10, 10),
                    Style = FindResource<Xamarin.Forms.Style>("ProfileFrame"),
                    Content = cardStack
                };
                // A DataTrigger's setters revert once its value stops matching, so the card
                // reappears if ClientCode later changes to any other code.
                profileCard.Triggers.Add(CreateClientTrigger("SYVIDOR",
                    new Setter { Property = VisualElement.IsVisibleProperty, Value = false }));
                profileCard.Triggers.Add(CreateClientTrigger("PRINEBEX",
                    new Setter { Property = VisualElement.IsVisibleProperty, Value = false }));

                // Compact banner layout
                var bannerImage = new CachedImage
                {
                    BackgroundColor = Color.Transparent,
                    HorizontalOptions = LayoutOptions.Start,
                    Source = "travel_expert",
                    Style = FindResource<Xamarin.Forms.Style>("Image")
                };

                // White text, because this label sits on the Primary-coloured header.
                var bannerNameLabel = new Label
                {
                    LineBreakMode = LineBreakMode.CharacterWrap,
                    MaxLines = 4,
                    TextColor = Color.White,
                    Style = FindResource<Xamarin.Forms.Style>("ProfileDetail")
                };
                Grid.SetColumn(bannerNameLabel, 1);
                bannerNameLabel.SetBinding(Label.TextProperty, "ExpertName");

                // The Auto column gives the banner image its natural width and the Star column
                // gives the name the rest, so a long name wraps instead of widening the header.
                var bannerHeader = new Grid
                {
                    Padding = new Thickness(15, 10),
                    BackgroundColor = FindResource<Color>("Primary"),
                    ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = GridLength.Auto },
                        new ColumnDefinition { Width = GridLength.Star }
                    }
                };
                // The image keeps the default column 0; the header itself stays in row 0 of
                // bannerGrid.
                bannerHeader.Children.Add(bannerImage);
                bannerHeader.Children.Add(bannerNameLabel);

                var bannerMailImage = new CachedImage
                {
                    BackgroundColor = Color.White,
                    HorizontalOptions = LayoutOptions.Start,
                    Source = CreateIcon("Mail"),
                    Style = FindResource<Xamarin.Forms.Style>("Image")
                };

                var bannerMailLabel = new Label
                {
                    LineBreakMode = LineBreakMode.CharacterWrap,
                    VerticalTextAlignment = TextAlignment.Center,
                    Style = FindResource<Xamarin.Forms.Style>("ProfileDetail")
                };
                Grid.SetColumn(bannerMailLabel, 1);
                bannerMailLabel.SetBinding(Label.TextProperty, "EmailId");

                var bannerMailGrid = new Grid
                {
                    Padding = new Thickness(15, 10, 15, 5),
                    ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = GridLength.Auto },
                        new ColumnDefinition { Width = GridLength.Star }
                    }
                };
                // Row 1 of bannerGrid, under the header.
                Grid.SetRow(bannerMailGrid, 1);
                bannerMailGrid.SetBinding(VisualElement.IsVisibleProperty, new Binding("EmailId", converter: new IsNotNullOrEmptyConverter()));
                // The banner rows fire the same commands as the card rows, so both layouts behave
                // alike on tap.
                bannerMailGrid.GestureRecognizers.Add(CreateTap("BindingContext.MailTourExpertCommand"));
                bannerMailGrid.Children.Add(bannerMailImage);
                bannerMailGrid.Children.Add(bannerMailLabel);

                var bannerPhoneImage = new CachedImage
                {
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.Center,
                    Source = CreateIcon("Phone"),
                    Style = FindResource<Xamarin.Forms.Style>("Image")
                };

                var bannerPhoneLabel = new Label
                {
                    LineBreakMode = LineBreakMode.CharacterWrap,
                    VerticalOptions = LayoutOptions.Center,
                    Style = FindResource<Xamarin.Forms.Style>("ProfileDetail")
                };
                Grid.SetColumn(bannerPhoneLabel, 1);
                bannerPhoneLabel.SetBinding(Label.TextProperty, "ContactNumber");

                var bannerPhoneGrid = new Grid
                {
                    Padding = new Thickness(15, 10, 15, 5),
                    ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = GridLength.Auto },
                        new ColumnDefinition { Width = GridLength.Star }
                    }
                };
                // Row 2, the last of bannerGrid's three rows.
                Grid.SetRow(bannerPhoneGrid, 2);
                bannerPhoneGrid.SetBinding(VisualElement.IsVisibleProperty, new Binding("ContactNumber", converter: new IsNotNullOrEmptyConverter()));
                bannerPhoneGrid.GestureRecognizers.Add(CreateTap("BindingContext.CallTourExpertCommand"));
                bannerPhoneGrid.Children.Add(bannerPhoneImage);
                bannerPhoneGrid.Children.Add(bannerPhoneLabel);

                // Three Auto rows, each as tall as its content: header, mail, phone.
                var bannerGrid = new Grid
                {
                    Padding = new Thickness(0, 0, 0, 10),
                    RowDefinitions =
                    {
                        new RowDefinition { Height = GridLength.Auto },
                        new RowDefinition { Height = GridLength.Auto },
                        new RowDefinition { Height = GridLength.Auto }
                    }
                };
                bannerGrid.Children.Add(bannerHeader);
                bannerGrid.Children.Add(bannerMailGrid);
                bannerGrid.Children.Add(bannerPhoneGrid);

                // Starts hidden, so with no matching client code only the card shows; the two
                // triggers below are what make it visible.
                var bannerCard = new PancakeView
                {
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    Padding = new Thickness(0),
                    IsVisible = false,
                    Style = FindResource<Xamarin.Forms.Style>("ProfileFrame"),
                    Content = bannerGrid
                };
                // Shows the banner, with square corners, for the same two codes that hide the
                // card. For every ClientCode value exactly one of the two layouts is visible.
                bannerCard.Triggers.Add(CreateClientTrigger("SYVIDOR",
                    new Setter { Property = VisualElement.IsVisibleProperty, Value = true },
                    new Setter { Property = PancakeView.CornerRadiusProperty, Value = new CornerRadius(0) }));
                bannerCard.Triggers.Add(CreateClientTrigger("PRINEBEX",
                    new Setter { Property = VisualElement.IsVisibleProperty, Value = true },
                    new Setter { Property = PancakeView.CornerRadiusProperty, Value = new CornerRadius(0) }));

                // With no row or column definitions both cards land in the single default cell and
                // overlap; the visibility rules decide which one is seen.
                var root = new Grid();
                root.Children.Add(profileCard);
                root.Children.Add(bannerCard);
                return root;
            });
        }

        /// <summary>
        /// Makes a DataTrigger that applies the given setters while the page's ClientCode equals
        /// clientCode and undoes them otherwise. The binding source is the page, not the item, so
        /// every item follows the same page-wide value. The target type is PancakeView, the type of
        /// all three elements it is attached to here.
        /// </summary>
        private DataTrigger CreateClientTrigger(string clientCode, params Setter[] setters)
        {
            var trigger = new DataTrigger(typeof(PancakeView))
            {
                Binding = new Binding("BindingContext.ClientCode", source: this),
                Value = clientCode
            };
            // Each call receives new Setter objects from the template factory, so a setter belongs
            // to one trigger only.
            foreach (var setter in setters)
                trigger.Setters.Add(setter);
            return trigger;
        }

        private TapGestureRecognizer CreateTap(string commandPath)
        {
            // One tap is enough to fire the command.
            var tap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            // The command path resolves against the page. For example,
            // "BindingContext.CallTourExpertCommand" reaches the command on the page's view model,
            // which a path relative to the item could not.
            tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(commandPath, source: this));
            // Path "." binds the parameter to the recognizer's own binding context, which it takes
            // from the row it is attached to, that is, the list item.
            tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
            return tap;
        }

        private static ImageSource CreateIcon(string name)
        {
            // Calls the markup extension as XAML would, but with a null service provider, and
            // casts the result; a null result passes through the cast as null.
            return (ImageSource)((IMarkupExtension)new ImageExtension { Source = name }).ProvideValue(null);
        }

        /// <summary>
        /// Searches the page's resources first, then the application's, so a page entry overrides
        /// an application entry with the same key.
        /// </summary>
        private T FindResource<T>(string key)
        {
            // An entry that is neither T nor OnPlatform<T> makes the cast throw
            // InvalidCastException.
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value is OnPlatform<T> onPlatform ? onPlatform : (T)value;
            // OnPlatform<T> converts implicitly to the value for the running platform.
            if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
                return value is OnPlatform<T> appOnPlatform ? appOnPlatform : (T)value;
            // A key found in neither dictionary gives default(T). For a Style or a string this is
            // null, and the control keeps its own default.
            return default(T);
        }
    }
}
