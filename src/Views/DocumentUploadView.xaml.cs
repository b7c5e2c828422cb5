using Mobility.ViewModels;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System.Drawing;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Color = Xamarin.Forms.Color;
using Mobility.Models.Document;
using Plugin.Connectivity;
using Xamarin.Essentials;
using FFImageLoading.Forms;
using Rg.Plugins.Popup.Extensions;

namespace Mobility.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DocumentUploadView : ContentPage
    {
        private CollectionView ItemsListView;
        private CollectionView docgallery;
        private ImageButton docimg;
        private Label lblInstr;

        public DocumentUploadView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Builds the page in code; all bindings use property names relative to BindingContext, so
        /// nothing shows until a DocumentUploadViewModel is assigned. StackLayout order fixes
        /// display order.
        /// </summary>
        private void InitializeComponent()
        {
            SetBinding(TitleProperty, nameof(DocumentUploadViewModel.PageTitle));

            ItemsListView = new CollectionView();
            ItemsListView.SetBinding(VisualElement.IsVisibleProperty, nameof(DocumentUploadViewModel.CountryVisibility));
            ItemsListView.SetBinding(ItemsView.ItemsSourceProperty, nameof(DocumentUploadViewModel.CountriesList));

            docgallery = new CollectionView();
            docgallery.SetBinding(VisualElement.IsVisibleProperty, nameof(DocumentUploadViewModel.DocGalleryVisibility));
            docgallery.SetBinding(ItemsView.ItemsSourceProperty, nameof(DocumentUploadViewModel.GalleryDocuments));

            docimg = new ImageButton();
            docimg.SetBinding(ImageButton.CommandProperty, nameof(DocumentUploadViewModel.AddMoreDocCommand));
            docimg.SetBinding(VisualElement.IsVisibleProperty, nameof(DocumentUploadViewModel.AddMoreVisibility));

            var uploadButton = new Button();
            uploadButton.SetBinding(VisualElement.IsVisibleProperty, nameof(DocumentUploadViewModel.UploadButtonVisibility));
            uploadButton.SetBinding(Button.CommandProperty, nameof(DocumentUploadViewModel.UploadDocumnetCommand));

            lblInstr = new Label();
            lblInstr.SetBinding(VisualElement.IsVisibleProperty, nameof(DocumentUploadViewModel.LblInstrIsVisible));

            var noContentLabel = new Label();
            noContentLabel.SetBinding(VisualElement.IsVisibleProperty, nameof(DocumentUploadViewModel.NoContentVisibility));

            Content = new StackLayout
            {
                Children =
                {
                    ItemsListView,
                    docgallery,
                    docimg,
                    uploadButton,
                    lblInstr,
                    noContentLabel
                }
            };
        }
    }
}
