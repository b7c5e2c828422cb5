/*
 * Tests the trip documents screens and the country entry documents by driving an AppSession. File
 * and photo pickers are answered through console input, and the server's document list is read
 * with Get. Most tests open trip 24501 through OpenDocuments, upload or delete a file, and then
 * check both the screen and the server. A few tests call DocumentUploadViewModel or IApiService
 * directly on the phone's main thread. One of them sets a private field and invokes a private
 * method by reflection, so renaming either member would break it.
 */
using System.Collections.ObjectModel;
using System.Reflection;
using Mobility.Models.Document;
using Mobility.Services.CallApiService;
using Mobility.ViewModels;
using Mobility.ViewModels.Base;

namespace Mobility.Tests
{
    /// <summary>Jobs 23-26: the trip's documents (open, upload a document or photo, delete) and the
    /// countries' entry documents; and the rules they rest on.</summary>
    public class DocumentTests
    {
        /// <summary>Logs in as traveller A and opens the documents grid of the upcoming trip 24501.</summary>
        private static string OpenDocuments(AppSession app)
        {
            app.LogInToTrips();
            return app.Run("tap Itinerary", "tap More", "tap Documents");
        }

        /// <summary>Runs the command that opens a file or photo picker, answering it with the file.</summary>
        private static string Pick(AppSession app, string command, string file)
        {
            // The picker reads its path as a line from standard input, so the path must be queued
            // before the command that opens it.
            Console.SetIn(new StringReader(file + "\n"));
            return app.Run(command);
        }

        private static string WriteFile(string name, byte[] bytes)
        {
            // Each file goes in a new temporary subdirectory, so repeated names such as beach.png
            // never clash. The name is kept because the upload's description comes from it;
            // passport.pdf is listed as "passport".
            var path = Path.Combine(Directory.CreateTempSubdirectory("mobility-pick-").FullName, name);
            File.WriteAllBytes(path, bytes);
            return path;
        }

        private static byte[] Png()
        {
            // A 40 by 30 bitmap filled with one colour and encoded as PNG. It gives the photo
            // tests real image bytes, whereas the PDFs used here are only a short text header.
            using var bitmap = new SkiaSharp.SKBitmap(40, 30);
            bitmap.Erase(SkiaSharp.SKColors.Teal);
            return bitmap.Encode(SkiaSharp.SKEncodedImageFormat.Png, 100).ToArray();
        }

        [Fact]
        public void OnlineDocumentsListTheTripsDocumentsAndOpenOne()
        {
            using var app = new AppSession();
            var screen = OpenDocuments(app);
            Assert.Contains("Upload Document", screen);
            Assert.Contains("Upload Photos", screen);
            screen = app.Run("tap Online Documents");
            Assert.Contains("Final travel documents", screen);
            Assert.Contains("Hotel voucher - Le Marais", screen);
            screen = app.Run("tap Final travel documents");
            // Opening a document saves it under its name and reports the file's size in bytes.
            Assert.Matches(@"\[open\] .*Final travel documents\.pdf \(\d+ bytes\)", screen);
        }

        [Fact]
        public void UploadDocumentRefusesOtherFilesAndAddsAPdf()
        {
            using var app = new AppSession();
            OpenDocuments(app);
            app.Run("tap Upload Document");
            Pick(app, "tap icon f067", WriteFile("notes.txt", "notes"u8.ToArray()));
            var screen = app.Run("pick Select a document type = OT", "tap Save");
            // A .txt file is refused when Save is tapped, and the alert lists the accepted
            // formats.
            Assert.Contains("ALERT Invalid file format: Please select file of format .pdf, .jpg, .jpeg or .png", screen);

            // Dismisses the alert; the page stays open so a second file can be picked.
            app.Run("answer ok");
            screen = Pick(app, "tap icon f067", WriteFile("passport.pdf", "%PDF-1.4\n%%EOF\n"u8.ToArray()));
            Assert.Contains("[picker] path?", screen);
            Assert.Contains("Enter document name or type", screen);
            screen = app.Run("pick Select a document type = PP", "tap Save");
            Assert.Contains("passport", screen);
            var documents = app.Get("/api/getdocument?ItineraryNo=24501");
            // The refused file must never reach the server.
            Assert.DoesNotContain("notes", documents);
            // A PDF is sent as "Documents" whatever type was picked.
            Assert.Matches("\"docDesc\":\"passport\"[^}]*\"documentType\":\"Documents\"", documents);
        }

        [Fact]
        public void AnUpperCasePdfIsUploadedWithoutCropping()
        {
            using var app = new AppSession();
            OpenDocuments(app);
            app.Run("tap Upload Document");
            Pick(app, "tap icon f067", WriteFile("SCAN.PDF", "%PDF-1.4\n%%EOF\n"u8.ToArray()));
            // The upper-case .PDF extension is still treated as a PDF. It uploads straight away
            // with no crop step and is sent as "Documents".
            Assert.Contains("SCAN", app.Run("pick Select a document type = PP", "tap Save"));
            Assert.Matches("\"docDesc\":\"SCAN\"[^}]*\"documentType\":\"Documents\"", app.Get("/api/getdocument?ItineraryNo=24501"));
        }

        [Fact]
        public void CroppedPhotoJoinsThePhotos()
        {
            using var app = new AppSession();
            OpenDocuments(app);
            Assert.Contains("Hotel voucher - Le Marais", app.Run("tap Upload Photos"));
            var screen = Pick(app, "tap icon f067", WriteFile("beach.png", Png()));
            // An image goes to the crop screen first. Tapping the f0c7 glyph there starts the
            // upload.
            Assert.Contains("image: glyph f0c7", screen);
            screen = app.Run("tap image: glyph f0c7");
            Assert.Contains("beach", screen);
            // The loading marker must be gone, showing the upload finished before the list was
            // redrawn.
            Assert.DoesNotContain("LOADING", screen);
            // Images added through Upload Photos are sent with document type "Photos".
            Assert.Matches("\"docDesc\":\"beach\"[^}]*\"documentType\":\"Photos\"", app.Get("/api/getdocument?ItineraryNo=24501"));
        }

        [Fact]
        public void DeleteInThePhotoViewerRemovesTheDocument()
        {
            using var app = new AppSession();
            OpenDocuments(app);
            app.Run("tap Online Documents");
            var screen = app.Run("tap Hotel voucher - Le Marais");
            // An image document is downloaded and shown in a popup viewer.
            Assert.Contains("[download] " + app.ServerUrl + "/files/24501-hotel-voucher.png", screen);
            Assert.Contains("--- popup ---", screen);
            Assert.Contains("ALERT Do you want to delete document: Please Confirm", app.Run("tap icon f1f8"));
            screen = app.Run("answer Yes");
            // Confirming the delete removes the document from both the screen and the server, and
            // leaves the other documents in place.
            Assert.DoesNotContain("Hotel voucher", screen);
            Assert.Contains("Final travel documents", screen);
            Assert.DoesNotContain("Hotel voucher", app.Get("/api/getdocument?ItineraryNo=24501"));
        }

        [Fact]
        public void OnlyThePageThatStartedADownloadOpensTheViewer()
        {
            using var app = new AppSession();
            OpenDocuments(app);
            // The Visa page is opened and left first. It must not also react to the download
            // started from Online Documents.
            app.Run("tap Visa", "back", "tap Online Documents");
            var screen = app.Run("tap Hotel voucher - Le Marais");
            Assert.DoesNotContain("[unhandled]", screen);
            // The download must open one image view with no unhandled error.
            Assert.Contains("[image: " + app.ServerUrl + "/files/24501-hotel-voucher.png]", screen);
            // Closing the viewer with the f057 icon leaves no popup behind.
            Assert.DoesNotContain("--- popup ---", app.Run("tap icon f057"));
        }

        [Fact]
        public void OfflineATripShowsNoOtherTripsPhotos()
        {
            using var app = new AppSession();
            OpenDocuments(app);
            // This online visit stores trip 24501's photos.
            Assert.Contains("Hotel voucher - Le Marais", app.Run("tap Upload Photos"));
            app.Run("back", "back", "back", "tap Past", "tap Itinerary", "tap More", "tap Documents");
            app.StopServer();
            // Offline, the past trip's photo page must not show photos stored for trip 24501.
            Assert.DoesNotContain("Hotel voucher", app.Run("tap Upload Photos"));
        }

        [Fact]
        public void AFailedUploadShowsTheUploadButtonAgain()
        {
            using var app = new AppSession();
            app.LogInToTrips();
            app.Run("tap Past", "tap Itinerary", "tap More", "tap Documents");
            // The past trip has no photos yet, so the page shows the f382 upload button.
            Assert.Contains("(image: glyph f382)", app.Run("tap Upload Photos"));
            Pick(app, "tap image: glyph f382", WriteFile("beach.png", Png()));
            app.StopServer();
            Assert.Contains("ALERT Error", app.Run("tap image: glyph f0c7"));
            // When the upload fails offline, dismissing the error alert brings the upload button
            // back so the user can try again.
            Assert.Contains("(image: glyph f382)", app.Run("answer ok"));
        }

        [Fact]
        public void CountriesWithEntryDocumentsShowAndOpenTheirDocument()
        {
            using var app = new AppSession();
            OpenDocuments(app);
            var screen = app.Run("tap Visa");
            Assert.Contains("France", screen);
            Assert.Contains("Switzerland", screen);
            // The server holds no entry document for the United Kingdom.
            Assert.DoesNotContain("United Kingdom", screen);
            Assert.Matches(@"\[open\] .*entry-requirements-FR\.pdf \(\d+ bytes\)", app.Run("tap France"));
        }

        [Fact]
        public void TheListShowsPdfsWithALinkAndEveryImage()
        {
            // No server is started, because this test only runs view model code.
            using var app = new AppSession(startServer: false);
            var shown = app.Phone.OnMainThread(() =>
            {
                var viewModel = new DocumentUploadViewModel();
                // Sets the private document type to "OD" so that ShowDocument fills the gallery
                // for online documents.
                typeof(DocumentUploadViewModel).GetField("currentDocType", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(viewModel, "OD");
                var documents = new ObservableCollection<DocumentDetail>
                {
                    new DocumentDetail { fileName = "linked.pdf", docType = ".pdf", docUrl = "u" },
                    new DocumentDetail { fileName = "unlinked.pdf", docType = ".pdf" },
                    new DocumentDetail { fileName = "letter.docx", docType = ".docx", docPath = "p" },
                    new DocumentDetail { fileName = "a.jpg", docType = ".JPG" },
                    new DocumentDetail { fileName = "b.jpeg", docType = ".jpeg" },
                    new DocumentDetail { fileName = "c.png", docType = ".png" },
                };
                typeof(DocumentUploadViewModel).GetMethod("ShowDocument", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(viewModel, new object[] { documents });
                return viewModel.GalleryDocuments.Select(d => d.fileName).ToList();
            });
            // A PDF is kept only if it has a docUrl, the .docx file is dropped, and each image is
            // kept whatever the case of its extension, so ".JPG" counts.
            Assert.Equal(new[] { "linked.pdf", "a.jpg", "b.jpeg", "c.png" }, shown);
        }

        [Fact]
        public void ADownloadIsNamedAfterTheDescriptionWithItsType()
        {
            using var app = new AppSession();
            app.Phone.OnMainThread(() =>
            {
                // The command runs on the main thread. Its effect is read afterwards from the
                // screen.
                new DocumentUploadViewModel().DownloadOrViewDocCommand.Execute(new DocumentDetail
                {
                    DocDesc = "Rail tickets\nParis/Geneva",
                    fileName = "tickets.pdf",
                    docType = ".pdf",
                    docUrl = app.ServerUrl + "/files/24501-final-documents.pdf",
                });
                return 0;
            });
            // The file is named after DocDesc with its type appended: the newline becomes a space
            // and the slash becomes a hyphen, giving "Rail tickets Paris-Geneva.pdf".
            Assert.Matches(@"\[open\] .*/Rail tickets Paris-Geneva\.pdf \(\d+ bytes\)", app.Run("screen"));
        }

        [Fact]
        public void AnImageUploadedAsADocumentKeepsThePickedType()
        {
            using var app = new AppSession();
            OpenDocuments(app);
            app.Run("tap Upload Document");
            Pick(app, "tap icon f067", WriteFile("visa.png", Png()));
            app.Run("pick Select a document type = PP", "tap Save", "tap image: glyph f0c7");
            // Unlike a PDF, which is always sent as "Documents", an image uploaded as a document
            // keeps the type picked for it, here PP.
            Assert.Matches("\"docDesc\":\"visa\"[^}]*\"documentType\":\"PP\"", app.Get("/api/getdocument?ItineraryNo=24501"));
        }

        [Fact]
        public void ACountryHasADocumentWhenTheServerNamesItsCode()
        {
            using var app = new AppSession();
            // Logs in first, then calls the API service directly.
            app.Run("type Booking number = 100200", "type Last name = Smith", "tap Login");
            var api = ViewModelLocator.Resolve<IApiService>();
            Assert.True(api.GetDocExistorNot("CH").GetAwaiter().GetResult());
            // The server has an entry document for CH and none for GB. The calls block until each
            // result arrives.
            Assert.False(api.GetDocExistorNot("GB").GetAwaiter().GetResult());
        }
    }
}
