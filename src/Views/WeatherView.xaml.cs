using FFImageLoading.Svg.Forms;
using Mobility.Converters;
using Mobility.ViewModels;
using Mobility.ViewModels.Base;
using Xamarin.Forms;
using Xamarin.Forms.PancakeView;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.PlatformConfiguration;
using static Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page;

namespace Mobility.Views
{
    public partial class WeatherView : ContentPage
    {
        /// <summary>
        /// Text color shared by the four data labels; the attribution label keeps the default
        /// color.
        /// </summary>
        private static readonly Color WeatherTextColor = Color.FromHex("#43464F");
        private ScrollView weatherpage;

        public WeatherView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Builds the page in code: registers styles and a converter, then stacks the
        /// current-weather card, the category list and the horizontal weekly list inside one scroll
        /// view, binding each by property name.
        /// </summary>
        private void InitializeComponent()
        {
            On<iOS>().SetUseSafeArea(true);
            Title = "Weather Info";
            SetValue(ViewModelLocator.AutoWireViewModelProperty, true);
            Visual = VisualMarker.Material;

            var weatherStackStyle = new Xamarin.Forms.Style(typeof(StackLayout));
            weatherStackStyle.Setters.Add(new Setter { Property = Xamarin.Forms.Layout.PaddingProperty, Value = (Thickness)new OnIdiom<Thickness> { Phone = 5, Tablet = 16 } });
            Resources.Add("WeatherStack", weatherStackStyle);

            var mainFrameStyle = new Xamarin.Forms.Style(typeof(PancakeView));
            mainFrameStyle.Setters.Add(new Setter { Property = Xamarin.Forms.Layout.PaddingProperty, Value = new Thickness(10, 10) });
            mainFrameStyle.Setters.Add(new Setter { Property = View.MarginProperty, Value = new Thickness(4) });
            mainFrameStyle.Setters.Add(new Setter { Property = PancakeView.CornerRadiusProperty, Value = new CornerRadius(10) });
            mainFrameStyle.Setters.Add(new Setter { Property = PancakeView.ShadowProperty, Value = ((IMarkupExtension<DropShadow>)new ShadowMarkupExtension { BlurRadius = 5 }).ProvideValue(null) });
            mainFrameStyle.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = Color.White });
            Resources.Add("MainFrame", mainFrameStyle);

            var mainGridStyle = new Xamarin.Forms.Style(typeof(Grid));
            mainGridStyle.Setters.Add(new Setter { Property = View.MarginProperty, Value = (Thickness)new OnIdiom<Thickness> { Phone = 8, Tablet = 32 } });
            mainGridStyle.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.CenterAndExpand });
            Resources.Add("MainGrid", mainGridStyle);

            var dayWeatherIconStyle = new Xamarin.Forms.Style(typeof(View));
            dayWeatherIconStyle.Setters.Add(new Setter { Property = VisualElement.HeightRequestProperty, Value = (double)new OnIdiom<double> { Phone = 60, Tablet = 120 } });
            dayWeatherIconStyle.Setters.Add(new Setter { Property = VisualElement.WidthRequestProperty, Value = (double)new OnIdiom<double> { Phone = 60, Tablet = 120 } });
            dayWeatherIconStyle.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.CenterAndExpand });
            dayWeatherIconStyle.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.CenterAndExpand });
            Resources.Add("DayWeatherIcon", dayWeatherIconStyle);

            Resources.Add("codetofontimage", new CodeToFontImageConverter());

            weatherpage = new ScrollView
            {
                StyleId = "weatherpage",
                VerticalScrollBarVisibility = ScrollBarVisibility.Never
            };

            var mainStack = new StackLayout { Style = weatherStackStyle };

            var currentFrame = new PancakeView { Style = mainFrameStyle };
            currentFrame.Triggers.Add(CreateFlatCornerTrigger("SYVIDOR"));
            currentFrame.Triggers.Add(CreateFlatCornerTrigger("PRINEBEX"));

            var currentGrid = new Grid
            {
                ColumnDefinitions = (ColumnDefinitionCollection)new ColumnDefinitionCollectionTypeConverter().ConvertFromInvariantString("Auto,*"),
                RowDefinitions = (RowDefinitionCollection)new RowDefinitionCollectionTypeConverter().ConvertFromInvariantString("Auto,Auto,Auto"),
                RowSpacing = 0,
                Style = mainGridStyle
            };

            var weatherIcon = new SvgCachedImage
            {
                Aspect = Aspect.AspectFit,
                ErrorPlaceholder = "image_error.png",
                LoadingPlaceholder = "image_loading.png",
                Style = dayWeatherIconStyle
            };
            weatherIcon.SetBinding(FFImageLoading.Forms.CachedImage.SourceProperty, nameof(WeatherViewModel.CurrentWeatherIcon));
            currentGrid.Children.Add(weatherIcon);

            var maxTempLabel = new Label
            {
                Margin = new Thickness(0, 2, 0, 0),
                FontFamily = (string)FindStaticResource("TitleRegular"),
                FontSize = 20,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                HorizontalTextAlignment = TextAlignment.Center,
                TextColor = WeatherTextColor,
                VerticalOptions = LayoutOptions.Start,
                VerticalTextAlignment = TextAlignment.Start
            };
            Grid.SetRow(maxTempLabel, 1);
            Grid.SetColumn(maxTempLabel, 0);
            maxTempLabel.SetBinding(Label.TextProperty, nameof(WeatherViewModel.CurrentMaxTemp));
            currentGrid.Children.Add(maxTempLabel);

            var dayTimeLabel = new Label
            {
                Margin = new Thickness(0, 8, 0, 0),
                FontFamily = (string)FindStaticResource("TextRegular"),
                FontSize = 17,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                HorizontalTextAlignment = TextAlignment.Center,
                TextColor = WeatherTextColor,
                VerticalOptions = LayoutOptions.Start,
                VerticalTextAlignment = TextAlignment.Start
            };
            Grid.SetRow(dayTimeLabel, 2);
            Grid.SetColumn(dayTimeLabel, 0);
            dayTimeLabel.SetBinding(Label.TextProperty, nameof(WeatherViewModel.CurrentDayWithTime));
            currentGrid.Children.Add(dayTimeLabel);

            var placeStack = new StackLayout
            {
                Padding = new Thickness(5),
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Orientation = StackOrientation.Vertical,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            Grid.SetRowSpan(placeStack, 3);
            Grid.SetColumn(placeStack, 1);

            var placeLabel = new Label
            {
                FontFamily = (string)FindStaticResource("TitleRegular"),
                FontSize = 22,
                HorizontalTextAlignment = TextAlignment.Center,
                TextColor = WeatherTextColor,
                VerticalTextAlignment = TextAlignment.Start
            };
            placeLabel.SetBinding(Label.TextProperty, nameof(WeatherViewModel.PlaceName));
            placeStack.Children.Add(placeLabel);

            var descriptionLabel = new Label
            {
                FontFamily = (string)FindStaticResource("TextRegular"),
                FontSize = 15,
                HorizontalTextAlignment = TextAlignment.Center,
                TextColor = WeatherTextColor,
                VerticalTextAlignment = TextAlignment.Start
            };
            descriptionLabel.SetBinding(Label.TextProperty, nameof(WeatherViewModel.WeatherDesc));
            placeStack.Children.Add(descriptionLabel);

            currentGrid.Children.Add(placeStack);
            currentFrame.Content = currentGrid;
            mainStack.Children.Add(currentFrame);

            var categoryFrame = new PancakeView { Style = mainFrameStyle };
            categoryFrame.Triggers.Add(CreateFlatCornerTrigger("SYVIDOR"));
            categoryFrame.Triggers.Add(CreateFlatCornerTrigger("PRINEBEX"));

            var categoryStack = new StackLayout();
            categoryStack.SetBinding(BindableLayout.ItemsSourceProperty, nameof(WeatherViewModel.CurrentCategoryItems));
            BindableLayout.SetItemTemplate(categoryStack, new DataTemplate(LoadWeatherCategoryTemplate));
            categoryFrame.Content = categoryStack;
            mainStack.Children.Add(categoryFrame);

            var weeklyScroll = new ScrollView
            {
                HorizontalScrollBarVisibility = ScrollBarVisibility.Never,
                Orientation = ScrollOrientation.Horizontal
            };
            var weeklyStack = new StackLayout { Orientation = StackOrientation.Horizontal };
            weeklyStack.SetBinding(BindableLayout.ItemsSourceProperty, nameof(WeatherViewModel.WeeklyWeatherItems));
            BindableLayout.SetItemTemplate(weeklyStack, new DataTemplate(LoadWeeklyWeatherTemplate));
            weeklyScroll.Content = weeklyStack;
            mainStack.Children.Add(weeklyScroll);

            var attributionLabel = new Label
            {
                FontSize = 12,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                HorizontalTextAlignment = TextAlignment.Center,
                Text = "Data provided in part by AccuWeather",
                VerticalOptions = LayoutOptions.EndAndExpand,
                VerticalTextAlignment = TextAlignment.End
            };
            mainStack.Children.Add(attributionLabel);

            weatherpage.Content = mainStack;
            Content = weatherpage;
        }

        /// <summary>
        /// While the bound ClientCode equals clientCode, the card's corner radius drops from 10 to
        /// 0; each card adds one trigger per code.
        /// </summary>
        private static DataTrigger CreateFlatCornerTrigger(string clientCode)
        {
            var trigger = new DataTrigger(typeof(PancakeView))
            {
                Binding = new Binding("ClientCode"),
                Value = clientCode
            };
            trigger.Setters.Add(new Setter { Property = PancakeView.CornerRadiusProperty, Value = new CornerRadius(0) });
            return trigger;
        }

        /// <summary>
        /// Page resources win; otherwise the application value is read and unwrapped by
        /// PlatformValue.
        /// </summary>
        private object FindStaticResource(string key)
        {
            if (Resources.TryGetValue(key, out var value))
                return value;
            return PlatformValue(Application.Current.Resources[key]);
        }

        /// <summary>
        /// The theme's fonts and sizes are OnPlatform values; the code casts them to the running
        /// platform's string or double.
        /// </summary>
        private static object PlatformValue(object value)
        {
            return value is OnPlatform<string> text ? (string)text : value is OnPlatform<double> size ? (double)size : value;
        }
    }
}
