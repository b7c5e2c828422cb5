/*
 * Responds to the user picking a document type in a picker by updating the upload page's controls.
 * When the chosen type has DocVisibility set, it shows that type's sample image and description.
 * Otherwise it hides the description and clears any pending upload data.
 */
using Mobility.Models;
using Mobility.Models.PageModel;
using System;
using System.Collections.Generic;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Services;
using Mobility.Models.Document;
using Acr.UserDialogs;
using Akavache;
using Mobility.Popups;

namespace Mobility.Views
{
    public partial class DocumentUploadView : ContentPage
    {
        public DocumentUploadView(List<DocumentDetail> empdockname, List<DocumentDetail> Uploadedemployee)
        {
            InitializeComponent();


        }

        void Handle_Completed(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// The picker's items are DocumentDetail objects, so the selected item is cast to that type
        /// to read its display fields.
        /// </summary>
        void DocSelectedIndexChanged(object sender, System.EventArgs e)
        {
            var selectedTest = ((Picker)sender).SelectedItem as DocumentDetail;
            // A null selection, such as a cleared picker, leaves every control unchanged.
            if (selectedTest != null)
            {
                DocFocus.Unfocus();
                img128required.IsVisible = false;
                img129required.IsVisible = false;
                Resize.IsVisible = false;
                if (selectedTest.DocVisibility == true)
                {
                    custom_image.IsVisible = selectedTest.DocVisibility;
                    custom_image.Source = selectedTest.doctypeimg;
                    DocDescription.Text = selectedTest.DocDesc;
                    docpic.FontSize = 18;
                    DocDescription.IsVisible = true;
                    imgDesc.IsVisible = true;
                    DocPicBtton.Text = "Choose File";
                    ChooseFileIcon.Glyph = UploadDocImg.ChooseFile;
                }
                else
                {
                    // Changing to a type without a visible sample resets the upload flag and the
                    // stored JSON and document, so data picked for the earlier type is not kept.
                    uploadBtnclick = false;
                    ChooseFileIcon.Glyph = selectedTest.UploadDocImg.ToString();
                    custom_image.IsVisible = selectedTest.DocVisibility;
                    custom_image.Source = selectedTest.doctypeimg;
                    DocDescription.Text = selectedTest.DocDesc;
                    uploadData.JsonData = "";
                    uploadData.Document = "";
                    DocPicBtton.Text = "Choose File";
                    DocDescription.IsVisible = false;
                    // The type-specific glyph set above is replaced by the choose-file glyph only
                    // when btnVisible was false, and the flag is then set back to true.
                    if (btnVisible == false)
                    {
                        btnVisible = true;
                        DocPicBtton.Text = "Choose File";
                        ChooseFileIcon.Glyph = UploadDocImg.ChooseFile;
                    }
                }

            }

        }
    }
}
