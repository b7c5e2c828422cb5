using Mobility.Effects;
using Mobility.Events;
using Mobility.Models;
using Mobility.Models.RebookItinerary;
using Mobility.ViewModels;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mobility.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ItineraryView : ContentPage
    {
        /// <summary>
        /// Code-behind page whose list takes its header, footer, rows and visibility from an
        /// ItineraryViewModel found through the inherited BindingContext.
        /// </summary>
        public ItineraryView()
        {
            InitializeComponent();
            // Must follow InitializeComponent, because ItemsListView stays null until the XAML is
            // loaded.
            ApplyItineraryBindings();
        }

        private void ApplyItineraryBindings()
        {
            // Bindings use only property names, so they resolve whenever a BindingContext is set,
            // before or after construction.
            ItemsListView.SetBinding(StructuredItemsView.FooterProperty, nameof(ItineraryViewModel.ItineraryFooter));
            ItemsListView.SetBinding(StructuredItemsView.HeaderProperty, nameof(ItineraryViewModel.ItineraryHeader));
            ItemsListView.SetBinding(ItemsView.ItemsSourceProperty, nameof(ItineraryViewModel.Itinerarybrief));
            ItemsListView.SetBinding(VisualElement.IsVisibleProperty, nameof(ItineraryViewModel.IsVisibility));
        }
    }
}
