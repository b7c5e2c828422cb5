/*
 * Builds the documents menu page in code: it sets the page title, view-model auto-wiring and
 * Material visual, then stores three styles in the page resources. It fills a scrolling stack with
 * seven card panels, some of them hidden. SetUpPanel gives each card a tap that runs the bound
 * OpenDocumentUploadCommand with a short code as its parameter. The helpers read application-level
 * resources, so those must exist before the page is constructed.
 */
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

using Mobility.Extensions;
using Mobility.ViewModels.Base;

namespace Mobility.Views
{
    public partial class DocumentGridView : global::Xamarin.Forms.ContentPage
    {
        /// <summary>
        /// Holds the KBYG card, which is also registered in the name scope as "kbygpanel" so it can
        /// be found by name.
        /// </summary>
        private global::Xamarin.Forms.PancakeView.PancakeView kbygpanel;

        public DocumentGridView()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            var kbygpanel = new global::Xamarin.Forms.PancakeView.PancakeView { StyleId = "kbygpanel" };
            var nameScope = NameScope.GetNameScope(this) ?? new NameScope();
            NameScope.SetNameScope(this, nameScope);
            nameScope.RegisterName("kbygpanel", kbygpanel);
            this.kbygpanel = kbygpanel;

            this.SetValue(global::Xamarin.Forms.Page.TitleProperty, "Documents");
            this.SetValue(ViewModelLocator.AutoWireViewModelProperty, true);
            this.SetValue(global::Xamarin.Forms.VisualElement.VisualProperty, VisualMarker.Material);

            var docMenuFrame = new Xamarin.Forms.Style(typeof(global::Xamarin.Forms.PancakeView.PancakeView));
            docMenuFrame.Setters.Add(new Setter { Property = global::Xamarin.Forms.PancakeView.PancakeView.CornerRadiusProperty, Value = new CornerRadius(10) });
            docMenuFrame.Setters.Add(new Setter { Property = View.MarginProperty, Value = new Thickness(8) });
            docMenuFrame.Setters.Add(new Setter { Property = Xamarin.Forms.Layout.PaddingProperty, Value = new Thickness(8) });
            docMenuFrame.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = GetResource<Color>("WhiteColor") });
            docMenuFrame.Setters.Add(new Setter
            {
                Property = global::Xamarin.Forms.PancakeView.PancakeView.BorderProperty,
                Value = ((IMarkupExtension<global::Xamarin.Forms.PancakeView.Border>)new global::Xamarin.Forms.PancakeView.BorderMarkupExtension { Color = GetResource<Color>("WhiteColor") }).ProvideValue(null)
            });
            docMenuFrame.Setters.Add(new Setter
            {
                Property = global::Xamarin.Forms.PancakeView.PancakeView.ShadowProperty,
                Value = ((IMarkupExtension<global::Xamarin.Forms.PancakeView.DropShadow>)new global::Xamarin.Forms.PancakeView.ShadowMarkupExtension { BlurRadius = 10f }).ProvideValue(null)
            });
            this.Resources.Add("DocMenuFrame", docMenuFrame);

            var docTypeImg = new Xamarin.Forms.Style(typeof(Image));
            docTypeImg.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.CenterAndExpand });
            docTypeImg.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.CenterAndExpand });
            docTypeImg.Setters.Add(new Setter { Property = VisualElement.HeightRequestProperty, Value = (double)new OnIdiom<double> { Phone = 80, Tablet = 120 } });
            docTypeImg.Setters.Add(new Setter { Property = VisualElement.WidthRequestProperty, Value = (double)new OnIdiom<double> { Phone = 80, Tablet = 120 } });
            this.Resources.Add("DocTypeImg", docTypeImg);

            var docTypeLbl = new Xamarin.Forms.Style(typeof(Label));
            docTypeLbl.Setters.Add(new Setter { Property = Label.HorizontalTextAlignmentProperty, Value = TextAlignment.Center });
            docTypeLbl.Setters.Add(new Setter { Property = Label.VerticalTextAlignmentProperty, Value = TextAlignment.Start });
            docTypeLbl.Setters.Add(new Setter { Property = Label.FontFamilyProperty, Value = GetResource<string>("TitleRegular") });
            docTypeLbl.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = (double)new OnIdiom<double> { Phone = 23, Tablet = 28 } });
            docTypeLbl.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = GetResource<Color>("TextColor") });
            this.Resources.Add("DocTypelbl", docTypeLbl);

            var scrollView = new ScrollView { VerticalScrollBarVisibility = ScrollBarVisibility.Never };
            var stack = new StackLayout { Margin = new Thickness(16) };

            stack.Children.Add(SetUpPanel(kbygpanel, docMenuFrame, false, "KBYG",
                new Image { Source = ProvideImage("ic_kbyg_doc"), Style = docTypeImg },
                new Label { Style = docTypeLbl, Text = "Know Before You Go" }));

            stack.Children.Add(SetUpPanel(new global::Xamarin.Forms.PancakeView.PancakeView(), docMenuFrame, true, "VD",
                new Image
                {
                    HeightRequest = 80,
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    Source = "visa",
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    WidthRequest = 80
                },
                CreateCaptionLabel("Visa")));

            stack.Children.Add(SetUpPanel(new global::Xamarin.Forms.PancakeView.PancakeView(), docMenuFrame, true, "OD",
                new Image { Source = ProvideImage("ic_online_doc"), Style = docTypeImg },
                new Label { Style = docTypeLbl, Text = "Online Documents" }));

            stack.Children.Add(SetUpPanel(new global::Xamarin.Forms.PancakeView.PancakeView(), docMenuFrame, false, "FT",
                new Image { Source = ProvideImage("ticket"), Style = docTypeImg },
                CreateCaptionLabel("Ticket")));

            stack.Children.Add(SetUpPanel(new global::Xamarin.Forms.PancakeView.PancakeView(), docMenuFrame, true, "UD",
                new Image { Source = ProvideImage("ic_upload_doc"), Style = docTypeImg },
                new Label { Style = docTypeLbl, Text = "Upload Document" }));

            var uploadPhotosImage = new Image
            {
                Aspect = Aspect.AspectFit,
                Style = docTypeImg,
                Source = new FontImageSource
                {
                    FontFamily = GetResource<string>("FontAwesomeSolid"),
                    Glyph = "\uF1C5",
                    Size = 24,
                    Color = GetResource<Color>("Primary")
                }
            };
            Grid.SetColumn(uploadPhotosImage, 0);
            stack.Children.Add(SetUpPanel(new global::Xamarin.Forms.PancakeView.PancakeView(), docMenuFrame, true, "UP",
                uploadPhotosImage,
                new Label { Style = docTypeLbl, Text = "Upload Photos" }));

            stack.Children.Add(SetUpPanel(new global::Xamarin.Forms.PancakeView.PancakeView(), docMenuFrame, false, "OD",
                new Image { Source = ProvideImage("ic_online_doc"), Style = docTypeImg },
                new Label { Style = docTypeLbl, Text = "Travel Documents" }));

            scrollView.Content = stack;
            this.SetValue(global::Xamarin.Forms.ContentPage.ContentProperty, scrollView);
        }

        private static global::Xamarin.Forms.PancakeView.PancakeView SetUpPanel(global::Xamarin.Forms.PancakeView.PancakeView panel, Xamarin.Forms.Style frameStyle, bool isVisible, string commandParameter, View image, View label)
        {
            // Hidden panels still get their style, tap binding and content.
            panel.IsVisible = isVisible;
            panel.Style = frameStyle;

            var tapGestureRecognizer = new TapGestureRecognizer { CommandParameter = commandParameter };
            // Binding by path resolves against the inherited binding context, which is the
            // auto-wired view model.
            tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, "OpenDocumentUploadCommand");
            panel.GestureRecognizers.Add(tapGestureRecognizer);

            var layout = new StackLayout { Orientation = StackOrientation.Vertical };
            layout.Children.Add(image);
            layout.Children.Add(label);
            panel.Content = layout;
            return panel;
        }

        private static Label CreateCaptionLabel(string text)
        {
            var label = new Label
            {
                FontFamily = GetResource<string>("TitleRegular"),
                FontSize = 18,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                HorizontalTextAlignment = TextAlignment.Center,
                Text = text,
                VerticalTextAlignment = TextAlignment.Center
            };
            // A dynamic resource means the label follows later changes to TextColor, unlike the
            // one-time lookups in the styles.
            label.SetDynamicResource(Label.TextColorProperty, "TextColor");
            return label;
        }

        private static ImageSource ProvideImage(string source)
        {
            return (ImageSource)((IMarkupExtension)new ImageExtension { Source = source }).ProvideValue(null);
        }

        private static T GetResource<T>(string key)
        {
            var value = Application.Current.Resources[key];
            // OnPlatform converts implicitly to the value for the running platform; any other
            // value is cast directly to T.
            if (value is OnPlatform<T> onPlatform)
                return onPlatform;
            return (T)value;
        }
    }
}
