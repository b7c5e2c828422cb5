/*
 * Opens the document upload page. OpenDocumentUploadCommand hands its string parameter unchanged
 * to DocumentUploadViewModel as navigation data, and InitializeAsync does nothing.
 */
using Microsoft.AppCenter.Crashes;
using Mobility.ViewModels.Base;
using Xamarin.Forms;

namespace Mobility.ViewModels
{
    public class DocumentGridViewModel : ViewModelBase
    {
        public Command<string> OpenDocumentUploadCommand { get; set; }

        public DocumentGridViewModel()
        {
            this.OpenDocumentUploadCommand = new Command<string>(OpenView);
        }
        public override void InitializeAsync(object navigationData)
        {
          
        }
        public void OpenView(string obj)
        {
            NavigationService.NavigateToAsync<DocumentUploadViewModel>(obj);
        }
    }
}
