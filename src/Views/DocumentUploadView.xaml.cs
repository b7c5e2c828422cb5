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
        public DocumentUploadView()
        {
            InitializeComponent();
            // The rows are built in code (CountryTemplate, DocumentTemplate): the XAML's own templates bound members the models lack.
            ItemsListView.ItemTemplate = CreateDocumentItemTemplate();
            docgallery.ItemTemplate = new DataTemplate(LoadDocumentTemplate);
        }
    }
}
