/*
 * Builds the page in code: a ClientCode-driven title, styles sized by device idiom, and a
 * non-selectable CollectionView bound to TravelExpertItems.
 */
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.PancakeView;
using Xamarin.Forms.Xaml;
using FFImageLoading.Forms;

using Mobility.Converters;
using Mobility.ViewModels.Base;

namespace Mobility.Views
{
	public partial class TravelExpertView : ContentPage
	{
		private ContentPage travelexpertpage;

		private void InitializeComponent()
		{
			var nameScope = NameScope.GetNameScope(this) ?? new NameScope();
			NameScope.SetNameScope(this, nameScope);
			nameScope.RegisterName("travelexpertpage", this);
			if (StyleId == null)
				StyleId = "travelexpertpage";
			travelexpertpage = this;

			SetValue(Page.TitleProperty, "Travel expert");
			SetValue(ViewModelLocator.AutoWireViewModelProperty, true);
			Visual = VisualMarker.Material;

			var syvidorTrigger = new DataTrigger(typeof(ContentPage)) { Binding = new Binding("ClientCode"), Value = "SYVIDOR" };
			syvidorTrigger.Setters.Add(new Setter { Property = Page.TitleProperty, Value = "Travel Designer" });
			Triggers.Add(syvidorTrigger);

			var prinebexTrigger = new DataTrigger(typeof(ContentPage)) { Binding = new Binding("ClientCode"), Value = "PRINEBEX" };
			prinebexTrigger.Setters.Add(new Setter { Property = Page.TitleProperty, Value = "Travel Designer" });
			Triggers.Add(prinebexTrigger);

			Resources.Add("InverseBool", new InverseBoolConverter());

			var profileFrame = new Xamarin.Forms.Style(typeof(PancakeView));
			profileFrame.Setters.Add(new Setter { Property = View.MarginProperty, Value = new Thickness(10, 5) });
			profileFrame.Setters.Add(new Setter { Property = Xamarin.Forms.Layout.PaddingProperty, Value = new Thickness(10) });
			profileFrame.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = StaticResource("WhiteColor") });
			profileFrame.Setters.Add(new Setter { Property = PancakeView.ShadowProperty, Value = ((IMarkupExtension<DropShadow>)new ShadowMarkupExtension { BlurRadius = 5f }).ProvideValue(null) });
			profileFrame.Setters.Add(new Setter { Property = PancakeView.CornerRadiusProperty, Value = new CornerRadius(10) });
			Resources.Add("ProfileFrame", profileFrame);

			var profilePic = new Xamarin.Forms.Style(typeof(CachedImage));
			profilePic.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.StartAndExpand });
			profilePic.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.CenterAndExpand });
			profilePic.Setters.Add(new Setter { Property = VisualElement.HeightRequestProperty, Value = IsTablet ? 120d : 80d });
			profilePic.Setters.Add(new Setter { Property = VisualElement.WidthRequestProperty, Value = IsTablet ? 120d : 80d });
			profilePic.Setters.Add(new Setter { Property = View.MarginProperty, Value = IsTablet ? new Thickness(0, 0, 0, 8) : new Thickness(0) });
			Resources.Add("ProfilePic", profilePic);

			var nameLabel = new Xamarin.Forms.Style(typeof(Label));
			nameLabel.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.StartAndExpand });
			nameLabel.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = StaticResource("Primary") });
			nameLabel.Setters.Add(new Setter { Property = Label.FontFamilyProperty, Value = StaticResource("TextRegular") });
			nameLabel.Setters.Add(new Setter { Property = Label.FontAttributesProperty, Value = FontAttributes.Bold });
			nameLabel.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = IsTablet ? 26d : 20d });
			Resources.Add("NameLbl", nameLabel);

			var imageButton = new Xamarin.Forms.Style(typeof(ImageButton));
			imageButton.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.Center });
			imageButton.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.Start });
			imageButton.Setters.Add(new Setter { Property = VisualElement.HeightRequestProperty, Value = IsTablet ? 40d : 20d });
			imageButton.Setters.Add(new Setter { Property = VisualElement.WidthRequestProperty, Value = IsTablet ? 40d : 20d });
			var commonStates = new VisualStateGroup { Name = "CommonStates" };
			var normalState = new VisualState { Name = "Normal" };
			normalState.Setters.Add(new Setter { Property = VisualElement.ScaleProperty, Value = 1d });
			commonStates.States.Add(normalState);
			var pressedState = new VisualState { Name = "Pressed" };
			pressedState.Setters.Add(new Setter { Property = VisualElement.ScaleProperty, Value = 0.8 });
			commonStates.States.Add(pressedState);
			imageButton.Setters.Add(new Setter { Property = VisualStateManager.VisualStateGroupsProperty, Value = new VisualStateGroupList { commonStates } });
			Resources.Add("ImageButton", imageButton);

			var image = new Xamarin.Forms.Style(typeof(Image));
			image.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.Center });
			image.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.Start });
			image.Setters.Add(new Setter { Property = VisualElement.HeightRequestProperty, Value = IsTablet ? 40d : 20d });
			image.Setters.Add(new Setter { Property = VisualElement.WidthRequestProperty, Value = IsTablet ? 40d : 20d });
			Resources.Add("Image", image);

			var profileDetail = new Xamarin.Forms.Style(typeof(Label));
			profileDetail.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = IsTablet ? 20d : 16d });
			profileDetail.Setters.Add(new Setter { Property = Label.FontFamilyProperty, Value = StaticResource("TextRegular") });
			profileDetail.Setters.Add(new Setter { Property = Label.VerticalTextAlignmentProperty, Value = TextAlignment.Center });
			profileDetail.Setters.Add(new Setter { Property = Label.HorizontalTextAlignmentProperty, Value = TextAlignment.Start });
			profileDetail.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = StaticResource("TextColor") });
			Resources.Add("ProfileDetail", profileDetail);

			var profileDesc = new Xamarin.Forms.Style(typeof(Label));
			profileDesc.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = IsTablet ? 23d : 17d });
			profileDesc.Setters.Add(new Setter { Property = Label.FontFamilyProperty, Value = StaticResource("TextLight") });
			profileDesc.Setters.Add(new Setter { Property = Label.LineHeightProperty, Value = 1.2 });
			profileDesc.Setters.Add(new Setter { Property = Label.HorizontalTextAlignmentProperty, Value = TextAlignment.Start });
			profileDesc.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = StaticResource("TextColor") });
			Resources.Add("ProfileDesc", profileDesc);

			var expertList = new CollectionView();
			expertList.SetBinding(ItemsView.ItemsSourceProperty, "TravelExpertItems");
			expertList.SetValue(SelectableItemsView.SelectionModeProperty, SelectionMode.None);

			expertList.SetValue(ItemsView.ItemTemplateProperty, CreateExpertTemplate());

			SetValue(ContentPage.ContentProperty, expertList);
		}

		static bool IsTablet => Device.Idiom == TargetIdiom.Tablet;

		static object StaticResource(string key)
		{
			object value = null;
			// With no current application or resources the call is skipped; a missing key leaves
			// value null, so setters receive null.
			Application.Current?.Resources?.TryGetValue(key, out value);
			return value;
		}
	}
}
