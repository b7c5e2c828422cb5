/*
 * Builds the item template for a document list. Each row is a rounded, shadowed card with a cached
 * image across the top and, below it, a country name beside a fixed glyph label. Tapping a card
 * runs the download command found on the list's binding context and passes the row's item.
 * FindStyle looks up style keys in the page's resources first, then in the application's.
 */
using FFImageLoading.Cache;
using FFImageLoading.Forms;
using Xamarin.Forms;
using Xamarin.Forms.PancakeView;
using Xamarin.Forms.Xaml;

namespace Mobility.Views;

public partial class DocumentUploadView : ContentPage
{
	private DataTemplate CreateDocumentItemTemplate()
	{
		// The factory runs once for each rendered item, so every row gets its own card, gesture
		// and views instead of sharing instances.
		return new DataTemplate(() =>
		{
			var card = new PancakeView
			{
				Margin = new Thickness(10.0, 5.0),
				Shadow = ((IMarkupExtension<DropShadow>)new ShadowMarkupExtension { BlurRadius = 5f }).ProvideValue(null),
				BackgroundColor = Color.White,
				CornerRadius = new CornerRadius(10),
				Padding = new Thickness(0.0)
			};

			var tap = new TapGestureRecognizer();
			// The row's own BindingContext is the data item, so the command path is resolved
			// against ItemsListView, whose context holds DownloadDocCommand.
			tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.DownloadDocCommand", source: ItemsListView));
			// The "." path passes the whole item as the command parameter.
			tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
			card.GestureRecognizers.Add(tap);

			var grid = new Grid
			{
				ColumnDefinitions =
				{
					new ColumnDefinition { Width = GridLength.Auto },
					new ColumnDefinition { Width = GridLength.Star }
				},
				RowDefinitions =
				{
					new RowDefinition { Height = GridLength.Auto },
					new RowDefinition { Height = GridLength.Auto }
				}
			};

			var placeholderConverter = new FFImageLoading.Forms.ImageSourceConverter();
			var image = new CachedImage
			{
				Aspect = Aspect.AspectFill,
				CacheType = CacheType.All,
				DownsampleToViewSize = true,
				ErrorPlaceholder = (ImageSource)placeholderConverter.ConvertFromInvariantString("loading_placeholder"),
				HorizontalOptions = LayoutOptions.FillAndExpand,
				LoadingPlaceholder = (ImageSource)placeholderConverter.ConvertFromInvariantString("loading_placeholder"),
				Style = FindStyle("CountryImg"),
				VerticalOptions = LayoutOptions.FillAndExpand
			};
			Grid.SetRow(image, 0);
			// Spanning both columns lets the image fill the full card width above the two-column
			// text row.
			Grid.SetColumnSpan(image, 2);
			image.SetBinding(CachedImage.SourceProperty, "documentImagePath");
			grid.Children.Add(image);

			var countryLabel = new Label
			{
				Margin = new Thickness(16.0, 8.0),
				Style = FindStyle("Countrylbl")
			};
			Grid.SetRow(countryLabel, 1);
			Grid.SetColumn(countryLabel, 0);
			countryLabel.SetBinding(Label.TextProperty, "countryName");
			grid.Children.Add(countryLabel);

			var downloadIcon = new Label
			{
				Margin = new Thickness(16.0, 8.0),
				Style = FindStyle("DownloadIcon"),
				Text = "\uf358"
			};
			Grid.SetRow(downloadIcon, 1);
			Grid.SetColumn(downloadIcon, 1);
			grid.Children.Add(downloadIcon);

			card.Content = grid;
			return new ContentView { Content = card };
		});
	}

	private Xamarin.Forms.Style FindStyle(string key)
	{
		// A key defined on the page wins over one with the same name in the application resources.
		if (Resources != null && Resources.TryGetValue(key, out object value))
		{
			return (Xamarin.Forms.Style)value;
		}
		return (Xamarin.Forms.Style)Application.Current.Resources[key];
	}
}
