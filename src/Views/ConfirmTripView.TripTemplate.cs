/*
 * Builds, in code, the visual tree for one trip card: an image with a details layer stacked over
 * it, holding a title, a duration, a day/hour/minute/second countdown and a tappable button.
 * Bindings given no source resolve against the trip item that becomes the card's BindingContext.
 * Bindings whose source is the list view resolve against the list's BindingContext instead, which
 * supplies the image height, the client code and the button command. Client-code data triggers
 * square the corners and swap the button text. Two static helpers build the countdown labels and
 * those triggers.
 */
using System.Linq;
using FFImageLoading.Cache;
using FFImageLoading.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mobility.Views {
	public partial class ConfirmTripView : ContentPage {
		/// <summary>
		/// Each call creates a new, independent tree and returns its outer frame typed as object.
		/// Item bindings stay unresolved until the frame receives a BindingContext.
		/// </summary>
		internal object LoadTripTemplate() {
			// The list view is the source for every page-level binding below, so those values come
			// from "BindingContext.X" on the list rather than from the trip item.
			var itemsListView = ItemsListView;

			var tripFrame = new Xamarin.Forms.PancakeView.PancakeView();
			tripFrame.SetDynamicResource(VisualElement.StyleProperty, "TripFrame");
			// Every card reads the same ImageHeight from the list's context, so all cards share
			// one height.
			tripFrame.SetBinding(VisualElement.HeightRequestProperty, new Binding("BindingContext.ImageHeight", source: itemsListView));
			// Both SYVIDOR and PRINEBEX square off the card corners; any other client code keeps the
			// radius from the "TripFrame" style.
			tripFrame.Triggers.Add(CreateClientCodeTrigger(typeof(Xamarin.Forms.PancakeView.PancakeView), itemsListView, "SYVIDOR", Xamarin.Forms.PancakeView.PancakeView.CornerRadiusProperty, new CornerRadius(0)));
			tripFrame.Triggers.Add(CreateClientCodeTrigger(typeof(Xamarin.Forms.PancakeView.PancakeView), itemsListView, "PRINEBEX", Xamarin.Forms.PancakeView.PancakeView.CornerRadiusProperty, new CornerRadius(0)));

			var contentGrid = new Grid();

			// The same local placeholder is shown while the image loads and when loading fails.
			var tripImage = new CachedImage {
				Aspect = Aspect.AspectFill,
				CacheType = CacheType.All,
				DownsampleToViewSize = true,
				ErrorPlaceholder = ImageSource.FromFile("loading_placeholder"),
				LoadingPlaceholder = ImageSource.FromFile("loading_placeholder")
			};
			Grid.SetRow(tripImage, 0);
			tripImage.SetBinding(CachedImage.SourceProperty, "imagePath");
			// The details grid is added later with no row set, so it shares this cell and draws
			// over the image.
			contentGrid.Children.Add(tripImage);

			// Row layout: info takes the star row at the top, then the countdown and the button
			// stack sit in the two auto rows.
			var detailsGrid = new Grid {
				RowDefinitions = {
					new RowDefinition { Height = GridLength.Star },
					new RowDefinition { Height = GridLength.Auto },
					new RowDefinition { Height = GridLength.Auto }
				},
				RowSpacing = 10
			};
			detailsGrid.SetDynamicResource(VisualElement.StyleProperty, "UpperLayer");

			// The info grid has no row set, so it lands in row 0, the star row.
			var infoGrid = new Grid {
				RowDefinitions = {
					new RowDefinition { Height = GridLength.Auto },
					new RowDefinition { Height = GridLength.Auto }
				},
				VerticalOptions = LayoutOptions.Start
			};

			var titleLabel = new Label { HorizontalTextAlignment = TextAlignment.Center };
			titleLabel.SetDynamicResource(VisualElement.StyleProperty, "TripTitle");
			titleLabel.SetBinding(Label.TextProperty, "itinerary_Name");
			infoGrid.Children.Add(titleLabel);

			var durationLabel = new Label { HorizontalTextAlignment = TextAlignment.Center };
			Grid.SetRow(durationLabel, 1);
			durationLabel.SetDynamicResource(VisualElement.StyleProperty, "TripDuration");
			durationLabel.SetBinding(Label.TextProperty, "TourDuration");
			infoGrid.Children.Add(durationLabel);

			detailsGrid.Children.Add(infoGrid);

			// Numbers go in the star columns 0, 2, 4 and 6, and colons go in the auto columns 1, 3
			// and 5. Row 1 puts each unit name under its number.
			var countdownGrid = new Grid {
				Margin = new Thickness(0, 0, 0, 0),
				ColumnDefinitions = {
					new ColumnDefinition { Width = GridLength.Star },
					new ColumnDefinition { Width = GridLength.Auto },
					new ColumnDefinition { Width = GridLength.Star },
					new ColumnDefinition { Width = GridLength.Auto },
					new ColumnDefinition { Width = GridLength.Star },
					new ColumnDefinition { Width = GridLength.Auto },
					new ColumnDefinition { Width = GridLength.Star }
				},
				HorizontalOptions = LayoutOptions.Center,
				RowDefinitions = {
					new RowDefinition { Height = GridLength.Auto },
					new RowDefinition { Height = GridLength.Auto }
				},
				RowSpacing = 0,
				VerticalOptions = LayoutOptions.Center
			};
			Grid.SetRow(countdownGrid, 1);
			// The item's CountdownVisibility hides the whole countdown block, unit names included.
			countdownGrid.SetBinding(VisualElement.IsVisibleProperty, "CountdownVisibility");

			var daysLabel = CreateCountdownLabel(0, 0, "BigCountdownStyle");
			// D2 pads an integer to at least two digits: 5 shows as "05" and 123 as "123".
			daysLabel.SetBinding(Label.TextProperty, new Binding("Days", stringFormat: "{0:D2}"));
			countdownGrid.Children.Add(daysLabel);

			var colonLabel = CreateCountdownLabel(0, 1, "BigCountdownStyle");
			colonLabel.Text = ":";
			countdownGrid.Children.Add(colonLabel);

			var hoursLabel = CreateCountdownLabel(0, 2, "BigCountdownStyle");
			hoursLabel.SetBinding(Label.TextProperty, new Binding("Hours", stringFormat: "{0:D2}"));
			countdownGrid.Children.Add(hoursLabel);

			var secondColonLabel = CreateCountdownLabel(0, 3, "BigCountdownStyle");
			secondColonLabel.Text = ":";
			countdownGrid.Children.Add(secondColonLabel);

			var minutesLabel = CreateCountdownLabel(0, 4, "BigCountdownStyle");
			minutesLabel.SetBinding(Label.TextProperty, new Binding("Minutes", stringFormat: "{0:D2}"));
			countdownGrid.Children.Add(minutesLabel);

			var thirdColonLabel = CreateCountdownLabel(0, 5, "BigCountdownStyle");
			thirdColonLabel.Text = ":";
			countdownGrid.Children.Add(thirdColonLabel);

			var secondsLabel = CreateCountdownLabel(0, 6, "BigCountdownStyle");
			secondsLabel.SetBinding(Label.TextProperty, new Binding("Seconds", stringFormat: "{0:D2}"));
			countdownGrid.Children.Add(secondsLabel);

			// The unit names use only the even columns, so nothing sits under the colons.
			var daysTextLabel = CreateCountdownLabel(1, 0, "SmallCountdownStyle");
			daysTextLabel.Text = "days";
			countdownGrid.Children.Add(daysTextLabel);

			var hoursTextLabel = CreateCountdownLabel(1, 2, "SmallCountdownStyle");
			hoursTextLabel.Text = "hours";
			countdownGrid.Children.Add(hoursTextLabel);

			var minutesTextLabel = CreateCountdownLabel(1, 4, "SmallCountdownStyle");
			minutesTextLabel.Text = "minutes";
			countdownGrid.Children.Add(minutesTextLabel);

			var secondsTextLabel = CreateCountdownLabel(1, 6, "SmallCountdownStyle");
			secondsTextLabel.Text = "seconds";
			countdownGrid.Children.Add(secondsTextLabel);

			detailsGrid.Children.Add(countdownGrid);

			var buttonStack = new StackLayout {
				VerticalOptions = LayoutOptions.End,
				Spacing = 20
			};
			// Row 2 is auto-sized, and End pins the button to the bottom of it.
			Grid.SetRow(buttonStack, 2);

			var buttonFrame = new Xamarin.Forms.PancakeView.PancakeView();
			buttonFrame.SetDynamicResource(VisualElement.StyleProperty, "TripButton");
			buttonFrame.Triggers.Add(CreateClientCodeTrigger(typeof(Xamarin.Forms.PancakeView.PancakeView), itemsListView, "SYVIDOR", Xamarin.Forms.PancakeView.PancakeView.CornerRadiusProperty, new CornerRadius(0)));
			buttonFrame.Triggers.Add(CreateClientCodeTrigger(typeof(Xamarin.Forms.PancakeView.PancakeView), itemsListView, "PRINEBEX", Xamarin.Forms.PancakeView.PancakeView.CornerRadiusProperty, new CornerRadius(0)));

			var tapGesture = new TapGestureRecognizer();
			// The command comes from the list's context, not from the item.
			tapGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.ViewHolidayCommand", source: itemsListView));
			// "." binds the parameter to the item itself, so the command receives the trip that
			// was tapped.
			tapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
			buttonFrame.GestureRecognizers.Add(tapGesture);

			var buttonLabel = new Label {
				HorizontalTextAlignment = TextAlignment.Center,
				Text = "Itinerary",
				TextColor = Color.White,
				VerticalTextAlignment = TextAlignment.Center
			};
			buttonLabel.SetDynamicResource(Label.FontFamilyProperty, "TextRegular");
			// SYVIDOR and PRINEBEX show "Continue" and TALTAVEX shows "Rejseplan"; all other codes keep
			// "Itinerary". Each trigger matches a different code, so no two of them are active
			// at once.
			buttonLabel.Triggers.Add(CreateClientCodeTrigger(typeof(Label), itemsListView, "SYVIDOR", Label.TextProperty, "Continue"));
			buttonLabel.Triggers.Add(CreateClientCodeTrigger(typeof(Label), itemsListView, "PRINEBEX", Label.TextProperty, "Continue"));
			buttonLabel.Triggers.Add(CreateClientCodeTrigger(typeof(Label), itemsListView, "TALTAVEX", Label.TextProperty, "Rejseplan"));

			// The tree is assembled from the inside out, and the finished frame becomes the card's
			// root.
			buttonFrame.Content = buttonLabel;
			buttonStack.Children.Add(buttonFrame);
			detailsGrid.Children.Add(buttonStack);
			contentGrid.Children.Add(detailsGrid);
			tripFrame.Content = contentGrid;
			return tripFrame;
		}

		/// <summary>
		/// Only sets the grid position and the style. The caller still sets the text or binding and
		/// adds the label to the grid.
		/// </summary>
		private static Label CreateCountdownLabel(int row, int column, string styleKey) {
			var label = new Label();
			Grid.SetRow(label, row);
			Grid.SetColumn(label, column);
			// A dynamic resource reference picks up style changes made to the resource at runtime.
			label.SetDynamicResource(VisualElement.StyleProperty, styleKey);
			return label;
		}

		/// <summary>
		/// The trigger watches the source's BindingContext.ClientCode. While it equals clientCode,
		/// the setter applies value to property. When the code changes to anything else, the
		/// property returns to its styled or local value.
		/// </summary>
		private static DataTrigger CreateClientCodeTrigger(System.Type targetType, object source, string clientCode, BindableProperty property, object value) {
			var trigger = new DataTrigger(targetType) {
				Binding = new Binding("BindingContext.ClientCode", source: source),
				Value = clientCode
			};
			trigger.Setters.Add(new Setter { Property = property, Value = value });
			return trigger;
		}
	}
}
