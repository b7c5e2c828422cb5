    using FFImageLoading.Forms;
    using FFImageLoading.Transformations;
    using Mobility.DataObjects.Dtos;
    using Mobility.Fonts;
    using Mobility.Helpers;
    using Mobility.ViewModels;
    using Rg.Plugins.Popup.Extensions;
    using Mobility.Controls;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    using PanCardView;

    namespace Mobility.Views
    {
        [XamlCompilation(XamlCompilationOptions.Compile)]
        public partial class InfoView : ContentPage
        {

            /// <summary>
            /// The view model, including ClientCode for the title trigger and CoverLetter for the
            /// web view, is attached by the locator, not here.
            /// </summary>
            public InfoView()
            {
                // Builds the compiled XAML tree; named elements such as coverWebView are null
                // until this returns.
                InitializeComponent();
            }

        }
    }
