/*
 * Builds the passenger details page in code, binding the booking summary, a templated passenger
 * list and the add and next commands to the view model.
 */
using Mobility.ViewModels.Base;
using System;
using System.Collections.Generic;
using Xamarin.CommunityToolkit.Effects;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mobility.Views
{
    public partial class PassengerDetailsView : ContentPage
    {
        /// <summary>
        /// Items come from BookingClients, and each one is drawn with the PassengerTemplate
        /// resource.
        /// </summary>
        private StackLayout passangers;

        public PassengerDetailsView(List<Models.DALVEVEX.Client> clients)
        {
            InitializeComponent();
        }
        private void InitializeComponent()
        {
            Resources = new ResourceDictionary();

            var infoFrameStyle = new Xamarin.Forms.Style(typeof(Frame));
            infoFrameStyle.Setters.Add(new Setter { Property = Xamarin.Forms.Layout.PaddingProperty, Value = new Thickness(10) });
            infoFrameStyle.Setters.Add(new Setter { Property = Frame.HasShadowProperty, Value = false });
            infoFrameStyle.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = Color.FromHex("#E9E9E9") });
            infoFrameStyle.Setters.Add(new Setter { Property = Frame.BorderColorProperty, Value = Color.FromHex("#CFCFCF") });
            infoFrameStyle.Setters.Add(new Setter { Property = Frame.CornerRadiusProperty, Value = 5f });
            Resources.Add("InfoFrame", infoFrameStyle);

            var frameStyle = new Xamarin.Forms.Style(typeof(Frame));
            frameStyle.Setters.Add(new Setter { Property = Xamarin.Forms.Layout.PaddingProperty, Value = new Thickness(0) });
            frameStyle.Setters.Add(new Setter { Property = Frame.HasShadowProperty, Value = false });
            frameStyle.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = Color.Transparent });
            frameStyle.Setters.Add(new Setter { Property = Frame.BorderColorProperty, Value = Color.Transparent });
            frameStyle.Setters.Add(new Setter { Property = Frame.CornerRadiusProperty, Value = 0f });
            Resources.Add(frameStyle);

            var labelStyle = new Xamarin.Forms.Style(typeof(Label));
            labelStyle.Setters.Add(new Setter { Property = Label.VerticalTextAlignmentProperty, Value = TextAlignment.Center });
            labelStyle.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = Application.Current.Resources["TextColor"] });
            Resources.Add(labelStyle);

            Resources.Add("PassengerTemplate", new DataTemplate(LoadPassengerTemplate));

            Title = "Passenger Details";
            SetValue(Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.UseSafeAreaProperty, false);
            SetValue(ViewModelLocator.AutoWireViewModelProperty, true);
            IconImageSource = (ImageSource)((IMarkupExtension)new Mobility.Extensions.ImageExtension() { Source = "BigLogo" }).ProvideValue(null);
            Visual = VisualMarker.Material;

            var scrollView = new ScrollView { VerticalScrollBarVisibility = ScrollBarVisibility.Never };
            var stack = new StackLayout { Padding = new Thickness(10) };

            stack.Children.Add(new Label
            {
                FontAttributes = FontAttributes.Bold,
                Text = "Booking summary",
                TextColor = Color.FromHex("#AA6B52")
            });

            var summaryFrame = new Frame { Style = (Xamarin.Forms.Style)Resources["InfoFrame"] };
            var summaryGrid = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Star }
                }
            };
            for (int row = 0; row < 8; row++)
                summaryGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            void AddSummaryRow(int row, string caption, BindingBase binding)
            {
                summaryGrid.Children.Add(new Label { Text = caption }, 0, row);
                var value = new Label();
                value.SetBinding(Label.TextProperty, binding);
                summaryGrid.Children.Add(value, 1, row);
            }

            AddSummaryRow(0, "Itinerary name:", new Binding("BookingSummary.Itineraryname"));
            AddSummaryRow(1, "Booking Number:", new Binding("BookingSummary.Bookingno"));
            AddSummaryRow(2, "Destination:", new Binding("BookingSummary.Destination"));
            AddSummaryRow(3, "Departure date:", new Binding("BookingSummary.Departuredate", stringFormat: "{0:dd-MM-yyyy}"));
            AddSummaryRow(4, "Consultant:", new Binding("BookingSummary.Consultantname"));
            AddSummaryRow(5, "Quote number:", new Binding("BookingSummary.Quoteno"));
            AddSummaryRow(6, "Duration:", new Binding("BookingSummary.Duration"));

            summaryFrame.Content = summaryGrid;
            stack.Children.Add(summaryFrame);

            stack.Children.Add(new Label
            {
                FontAttributes = FontAttributes.Bold,
                Text = "Passenger information",
                TextColor = Color.FromHex("#AA6B52")
            });

            stack.Children.Add(new Label
            {
                FontSize = 14,
                Text = "Please enter improtant details for all passenger who will be travelling on this holiday. It is essential that the information is entered exactly as it appears in each traveller's passport."
            });

            var actionsGrid = new Grid { Margin = new Thickness(0, 20, 0, 0) };

            var addPassengerLabel = new Label();
            var addPassengerText = new FormattedString();
            addPassengerText.Spans.Add(new Span
            {
                FontAttributes = FontAttributes.Bold,
                FontSize = 16,
                Text = "Add passenger",
                TextDecorations = TextDecorations.Underline
            });
            addPassengerLabel.FormattedText = addPassengerText;
            var addPassengerTap = new TapGestureRecognizer();
            addPassengerTap.SetBinding(TapGestureRecognizer.CommandProperty, "AddPassangerCommand");
            addPassengerLabel.GestureRecognizers.Add(addPassengerTap);
            actionsGrid.Children.Add(addPassengerLabel);

            var collapseLabel = new Label { HorizontalTextAlignment = TextAlignment.End };
            Grid.SetColumn(collapseLabel, 1);
            var collapseText = new FormattedString();
            collapseText.Spans.Add(new Span
            {
                FontAttributes = FontAttributes.Bold,
                FontSize = 16,
                Text = "Collaps all",
                TextDecorations = TextDecorations.Underline
            });
            collapseLabel.FormattedText = collapseText;
            var collapseTap = new TapGestureRecognizer();
            collapseTap.Tapped += CollapsAll_Tapped;
            collapseLabel.GestureRecognizers.Add(collapseTap);
            actionsGrid.Children.Add(collapseLabel);

            stack.Children.Add(actionsGrid);

            stack.Children.Add(new BoxView { HeightRequest = 1, Color = Color.LightGray });

            passangers = new StackLayout { Margin = new Thickness(0, 10) };
            BindableLayout.SetItemTemplate(passangers, (DataTemplate)Resources["PassengerTemplate"]);
            passangers.SetBinding(BindableLayout.ItemsSourceProperty, "BookingClients");
            stack.Children.Add(passangers);

            stack.Children.Add(new BoxView { HeightRequest = 1, Color = Color.LightGray });

            var nextFrame = new Frame
            {
                Margin = new Thickness(10),
                Padding = new Thickness(30, 10),
                BackgroundColor = Color.FromHex("#BD6748"),
                CornerRadius = 25,
                HasShadow = false,
                HeightRequest = 30,
                HorizontalOptions = LayoutOptions.End
            };
            nextFrame.SetValue(TouchEffect.AnimationDurationProperty, 150);
            nextFrame.SetValue(TouchEffect.AnimationEasingProperty, Easing.CubicIn);
            nextFrame.SetValue(TouchEffect.PressedAnimationEasingProperty, Easing.CubicIn);
            nextFrame.SetValue(TouchEffect.PressedOpacityProperty, 0.8);
            nextFrame.SetValue(TouchEffect.PressedScaleProperty, 0.95);
            var nextTap = new TapGestureRecognizer();
            nextTap.SetBinding(TapGestureRecognizer.CommandProperty, "NextCommand");
            nextFrame.GestureRecognizers.Add(nextTap);
            nextFrame.Content = new Label
            {
                FontAttributes = FontAttributes.Bold,
                FontSize = 20,
                Text = "Next",
                TextColor = Color.White,
                VerticalTextAlignment = TextAlignment.Center
            };
            stack.Children.Add(nextFrame);

            scrollView.Content = stack;
            Content = scrollView;
        }
    }
}
