/*
 * Builds the stay page in code: named list, styles, title triggers keyed on ClientCode, and a
 * pull-to-refresh list of view-model items.
 */
using System.CodeDom.Compiler;
using System.Xml.Serialization;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Mobility.Converters;
using Mobility.ViewModels.Base;
using Mobility.ViewModels;
using Mobility.Views.Template;

namespace Mobility.Views
{
    public partial class AccommodationView : ContentPage
    {
        /// <summary>
        /// The default Title "Stay" is replaced whenever the bound ClientCode matches one of the
        /// trigger values.
        /// </summary>
        private void InitializeComponent()
        {
            var nameScope = global::Xamarin.Forms.Internals.NameScope.GetNameScope(this) ?? new global::Xamarin.Forms.Internals.NameScope();
            global::Xamarin.Forms.Internals.NameScope.SetNameScope(this, nameScope);

            var listView = new CollectionView();
            nameScope.RegisterName("AccomodationListView", listView);
            if (listView.StyleId == null)
                listView.StyleId = "AccomodationListView";
            AccomodationListView = listView;

            var appResources = Application.Current.Resources;

            Resources = new ResourceDictionary
            {
                { "ItemTappedEventArgsConverter", new ItemTappedEventArgsConverter() },
                { "SingularPluralConverter", new SingularPluralConverter() },
                { "StringNullOrEmpty", new StringNullOrEmptyBoolConverter() },
                { "StayList", new Xamarin.Forms.Style(typeof(CollectionView)) },
                { "StayGrid", new Xamarin.Forms.Style(typeof(Grid)) },
                {
                    "StayImage",
                    new Xamarin.Forms.Style(typeof(global::FFImageLoading.Forms.CachedImage))
                    {
                        Setters =
                        {
                            new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.FillAndExpand },
                            new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.FillAndExpand },
                            new Setter { Property = VisualElement.BackgroundColorProperty, Value = appResources["LightBackgroundColor"] },
                        }
                    }
                },
                {
                    "StayDepDate",
                    new Xamarin.Forms.Style(typeof(Label))
                    {
                        Setters =
                        {
                            new Setter { Property = Label.FontFamilyProperty, Value = appResources["TextLight"] },
                            new Setter { Property = Label.FontAttributesProperty, Value = FontAttributes.None },
                            new Setter { Property = Label.FontSizeProperty, Value = (double)new OnIdiom<double> { Phone = 16, Tablet = 22 } },
                            new Setter { Property = Label.HorizontalTextAlignmentProperty, Value = TextAlignment.Start },
                            new Setter { Property = Label.VerticalTextAlignmentProperty, Value = TextAlignment.Start },
                            new Setter { Property = Label.TextColorProperty, Value = appResources["WhiteColor"] },
                        }
                    }
                },
                {
                    "StayName",
                    new Xamarin.Forms.Style(typeof(Label))
                    {
                        Setters =
                        {
                            new Setter { Property = Label.FontFamilyProperty, Value = appResources["TitleRegular"] },
                            new Setter { Property = Label.FontAttributesProperty, Value = FontAttributes.Bold },
                            new Setter { Property = Label.FontSizeProperty, Value = (double)new OnIdiom<double> { Phone = 20, Tablet = 28 } },
                            new Setter { Property = Label.TextColorProperty, Value = Color.White },
                            new Setter { Property = Label.HorizontalTextAlignmentProperty, Value = TextAlignment.Start },
                            new Setter { Property = Label.VerticalTextAlignmentProperty, Value = TextAlignment.Start },
                        }
                    }
                },
                {
                    "StayNoNight",
                    new Xamarin.Forms.Style(typeof(Label))
                    {
                        Setters =
                        {
                            new Setter { Property = Label.FontFamilyProperty, Value = appResources["TextLight"] },
                            new Setter { Property = Label.FontAttributesProperty, Value = FontAttributes.None },
                            new Setter { Property = Label.FontSizeProperty, Value = (double)new OnIdiom<double> { Phone = 16, Tablet = 22 } },
                            new Setter { Property = Label.TextColorProperty, Value = Color.White },
                            new Setter { Property = Label.HorizontalTextAlignmentProperty, Value = TextAlignment.Start },
                            new Setter { Property = Label.VerticalTextAlignmentProperty, Value = TextAlignment.Center },
                        }
                    }
                },
                {
                    "RoomTypelbl",
                    new Xamarin.Forms.Style(typeof(Label))
                    {
                        Setters =
                        {
                            new Setter { Property = Label.FontFamilyProperty, Value = appResources["TextLight"] },
                            new Setter { Property = Label.FontAttributesProperty, Value = FontAttributes.Bold },
                            new Setter { Property = Label.FontSizeProperty, Value = (double)new OnIdiom<double> { Phone = 14, Tablet = 21 } },
                            new Setter { Property = Label.TextColorProperty, Value = Color.White },
                            new Setter { Property = Label.VerticalTextAlignmentProperty, Value = TextAlignment.Center },
                            new Setter { Property = Label.HorizontalTextAlignmentProperty, Value = TextAlignment.Start },
                        }
                    }
                },
                {
                    "RoomTypeDesc",
                    new Xamarin.Forms.Style(typeof(Label))
                    {
                        Setters =
                        {
                            new Setter { Property = Label.FontFamilyProperty, Value = appResources["TextLight"] },
                            new Setter { Property = Label.FontSizeProperty, Value = (double)new OnIdiom<double> { Phone = 16, Tablet = 22 } },
                            new Setter { Property = Label.TextColorProperty, Value = Color.White },
                            new Setter { Property = Label.HorizontalTextAlignmentProperty, Value = TextAlignment.Start },
                            new Setter { Property = Label.VerticalTextAlignmentProperty, Value = TextAlignment.Center },
                        }
                    }
                },
                {
                    "MealBasislbl",
                    new Xamarin.Forms.Style(typeof(Label))
                    {
                        Setters =
                        {
                            new Setter { Property = Label.FontFamilyProperty, Value = appResources["TextLight"] },
                            new Setter { Property = Label.FontAttributesProperty, Value = FontAttributes.Bold },
                            new Setter { Property = Label.FontSizeProperty, Value = (double)new OnIdiom<double> { Phone = 14, Tablet = 21 } },
                            new Setter { Property = Label.TextColorProperty, Value = Color.White },
                            new Setter { Property = Label.HorizontalTextAlignmentProperty, Value = TextAlignment.End },
                            new Setter { Property = Label.VerticalTextAlignmentProperty, Value = TextAlignment.Center },
                        }
                    }
                },
                {
                    "MealBasisDesc",
                    new Xamarin.Forms.Style(typeof(Label))
                    {
                        Setters =
                        {
                            new Setter { Property = Label.FontFamilyProperty, Value = appResources["TextLight"] },
                            new Setter { Property = Label.FontSizeProperty, Value = (double)new OnIdiom<double> { Phone = 16, Tablet = 22 } },
                            new Setter { Property = Label.TextColorProperty, Value = Color.White },
                            new Setter { Property = Label.HorizontalTextAlignmentProperty, Value = TextAlignment.Start },
                            new Setter { Property = Label.VerticalTextAlignmentProperty, Value = TextAlignment.Center },
                        }
                    }
                },
            };

            Title = "Stay";
            IconImageSource = (ImageSource)new ImageSourceConverter().ConvertFromInvariantString("accommodation");
            SetValue(ViewModelLocator.AutoWireViewModelProperty, true);
            Visual = VisualMarker.Material;

            Triggers.Add(new DataTrigger(typeof(ContentPage))
            {
                Binding = new Binding("ClientCode"),
                Value = "ALVONIX",
                Setters = { new Setter { Property = TitleProperty, Value = "Accomodations" } }
            });
            Triggers.Add(new DataTrigger(typeof(ContentPage))
            {
                Binding = new Binding("ClientCode"),
                Value = "SYVIDOR",
                Setters = { new Setter { Property = TitleProperty, Value = "Accomodations" } }
            });
            Triggers.Add(new DataTrigger(typeof(ContentPage))
            {
                Binding = new Binding("ClientCode"),
                Value = "PRINEBEX",
                Setters = { new Setter { Property = TitleProperty, Value = "Accomodations" } }
            });
            Triggers.Add(new DataTrigger(typeof(ContentPage))
            {
                Binding = new Binding("ClientCode"),
                Value = "TALTAVEX",
                Setters = { new Setter { Property = TitleProperty, Value = "Hotel" } }
            });

            var refreshView = new RefreshView
            {
                Margin = new Thickness(5d, 0d),
            };
            refreshView.SetBinding(RefreshView.CommandProperty, new Binding("RefreshCommand"));
            // One-way, so that a pull does not set IsBusy before RefreshCommand runs, which would
            // make the load return at once.
            refreshView.SetBinding(RefreshView.IsRefreshingProperty, new Binding("IsBusy", BindingMode.OneWay));
            refreshView.RefreshColor = (Color)appResources["Primary"];

            listView.SetBinding(StructuredItemsView.FooterProperty, new Binding("SyncTime", stringFormat: "Last updated at {0}"));
            listView.ItemSizingStrategy = ItemSizingStrategy.MeasureAllItems;
            listView.SetBinding(ItemsView.ItemsSourceProperty, new Binding("AccomadationItem"));
            listView.SelectionMode = SelectionMode.None;
            listView.VerticalScrollBarVisibility = ScrollBarVisibility.Never;
            listView.ItemTemplate = new DataTemplate(LoadStayTemplate);

            refreshView.Content = listView;
            Content = refreshView;
        }
    }
}
