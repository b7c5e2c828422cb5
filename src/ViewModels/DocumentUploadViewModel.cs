/*
 * Drives a trip's documents page in a mode set by the navigation value: documents ("OD", "UD"),
 * photos ("UP") or countries with an entry document ("VD"). Lists come from the API when online
 * and from the Akavache cache, keyed by "Document" or "Photos" plus the itinerary number, when
 * offline. ShowDocument or ShowPhotos then filters a list into GalleryDocuments and sets the
 * visibility flags the page binds to. An upload goes from a picker to a name popup or a crop popup
 * and then to UploadDocument, with SelectedFile, uploadingfileName and UploadDocType carrying
 * state between these callbacks. InitializeAsync must run first, because currentDocType steers
 * every later branch.
 */
using Acr.UserDialogs;
using Akavache;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Mobility.Extensions;
using Mobility.Interfaces;
using Mobility.Models.Document;
using Mobility.Services.Share;
using Mobility.ViewModels.Base;
using Mobility.Views;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Mobility.ViewModels
{
    public class DocumentUploadViewModel : ViewModelBase
    {
        /// <summary>
        /// Resolved once, when the view model is built. It runs background image downloads and
        /// raises OnFileDownloaded when one finishes.
        /// </summary>
        IPhotoLibrary downloader = DependencyService.Get<IPhotoLibrary>();
        /// <summary>
        /// Holds the file from the document picker while the name popup is open. OnNameCallBack
        /// uploads it, and UploadDocument sets it back to null at its end.
        /// </summary>
        FileResult SelectedFile = null;

        ObservableCollection<DocumentDetail> _documentMainItem;
        bool _lblInstrIsVisible;
        /// <summary>
        /// The navigation value ("OD", "UD", "UP", "VD" or another string) that InitializeAsync
        /// stores. Loading, showing, uploading and delete-refresh all branch on it.
        /// </summary>
        string currentDocType;
        /// <summary>
        /// The document type sent with a cropped image. It is "Photos" or "Documents" from
        /// InitializeAsync, or the name typed into the name popup for a "UD" upload.
        /// </summary>
        string UploadDocType;
        private string _pdfViewUri;
        private bool _pdfViewIsVisible = false;
        private bool _docImgIsVisible;
        private bool _uploadButtonVisibility;
        private bool _docGalleryVisibility;
        private ObservableCollection<CountryDetail> _countriesList;
        private bool _countryVisibility;
        /// <summary>
        /// Starts as an empty collection rather than null, so the "Count == 0" checks work before
        /// any list has loaded.
        /// </summary>
        ObservableCollection<DocumentDetail> _galleryDocuments = new ObservableCollection<DocumentDetail>();
        private bool _noContentVisibility;
        private bool docDownloadable;
        private bool _addMoreVisibility;
        private string _pageTitle;
        /// <summary>
        /// The item last passed to DownloadOrViewDocAsync. OnFileDownloaded reads it later, so
        /// tapping another item before a background download finishes changes which item the viewer
        /// opens.
        /// </summary>
        DocumentDetail docitem;
        /// <summary>
        /// The last cropped image bytes received from the crop popup.
        /// </summary>
        private byte[] bitmap;
        /// <summary>
        /// The picked file's name. It is kept so OnCropCallBack can upload the cropped bytes under
        /// the original name.
        /// </summary>
        private string uploadingfileName;

        private DocumentDetail _lastTappedItem;
        /// <summary>
        /// The setter raises PropertyChanged only when the reference changes, so setting the same
        /// item again does not notify the page.
        /// </summary>
        public DocumentDetail LastTappedItem
        {
            get
            {
                return this._lastTappedItem;
            }

            set
            {
                if (this._lastTappedItem != value)
                {
                    this._lastTappedItem = value;

                    this.OnPropertyChanged(nameof(LastTappedItem));
                }
            }
        }

        DocumentDetail _selectedDoc;
        /// <summary>
        /// Uses the same reference-change check as LastTappedItem, so assigning the current item
        /// again raises no notification.
        /// </summary>
        public DocumentDetail SelectedDoc
        {
            get
            {
                return this._selectedDoc;
            }

            set
            {
                if (this._selectedDoc != value)
                {
                    this._selectedDoc = value;

                    this.OnPropertyChanged(nameof(SelectedDoc));
                }
            }
        }

        bool _IsRefreshing = false;
        /// <summary>
        /// Unlike the other properties, this setter raises PropertyChanged on every set, even when
        /// the value does not change. OnRefresh reads it as a guard against overlapping refreshes.
        /// </summary>
        public bool IsRefreshing
        {
            get
            {
                return this._IsRefreshing;
            }

            set
            {
                this._IsRefreshing = value;
                this.OnPropertyChanged(nameof(IsRefreshing));
            }
        }

        /// <summary>
        /// Sets the title only. Loading starts in InitializeAsync, and any failure here is reported
        /// to App Center rather than thrown to the page.
        /// </summary>
        public DocumentUploadViewModel()
        {
            try
            {
                PageTitle = "Documents";
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
            }
        }

        /// <summary>
        /// Has the change check, but nothing in this class sets or reads it.
        /// </summary>
        public bool LblInstrIsVisible
        {
            get { return _lblInstrIsVisible; }
            set
            {
                if (value != _lblInstrIsVisible)
                {
                    _lblInstrIsVisible = value;
                    OnPropertyChanged("LblInstrIsVisible");
                }
            }
        }


        /// <summary>
        /// Logs a page-view event with the account code, booking number and last name, then chooses
        /// the loader. "OD" calls GetDocuments directly, "UD" and "UP" start their loaders on a
        /// long-running task, and "VD" calls GetCountries. The navigation data must be a string, or
        /// the cast throws.
        /// </summary>
        public override void InitializeAsync(object navigationData)
        {
            Analytics.TrackEvent("Document Page", new Dictionary<string, string>
            {
              {"Account Code", SettingsService.Accountcode },
              {"Booking number" ,  SettingsService.BkgNo.ToString() },
              { "Last name", SettingsService.LoginLastName }
            });
            currentDocType = (string)navigationData;
            UploadDocType = "Documents";
            // "UP" lists photos, "UD" and "OD" list documents, and "VD" lists the trip's countries
            // with their entry documents. Any other value loads nothing.
            // UploadDocType defaults to "Documents" and is later replaced by the name the user
            // enters.
            if (currentDocType == "UP")
                UploadDocType = "Photos";
            if (string.Equals(currentDocType, "OD"))
            {
                GetDocuments();
            }
            else if (string.Equals(currentDocType, "UD"))
            {
                Task.Factory.StartNew(GetDocuments, TaskCreationOptions.LongRunning);
            }
            else if (string.Equals(currentDocType, "UP"))
            {
                Task.Factory.StartNew(GetPhotos, TaskCreationOptions.LongRunning);
            }
            else if (string.Equals(currentDocType, "VD"))
            {
                GetCountries();
            }

        }



        /// <summary>
        /// Shows a loading dialog and loads the document list. Offline, it shows the cached list
        /// for this itinerary, or alerts and stops if no cache key exists. Online, it fetches the
        /// list, normalises line breaks, shows it, starts local downloads in SaveDocuments and
        /// caches the list. An empty or null server result shows the no-content view and hides the
        /// gallery.
        /// </summary>
        private async void GetDocuments()
        {
            try
            {
                UserDialogs.Instance.ShowLoading();
                Device.BeginInvokeOnMainThread(() => IsBusy = true);

                if (!await CheckNetwork.NetConnectedAsync())
                {
                    IEnumerable<string> keys = await App.cache.GetAllKeys();
                    // The key list is checked first, so a trip that was never cached gets the
                    // connection alert instead of a cache lookup.
                    if (keys.FirstOrDefault(x => x == "Document" + SettingsService.ItineraryNo) == null)
                    {
                        Device.BeginInvokeOnMainThread(() => UserDialogs.Instance.HideLoading());
                        await Device.InvokeOnMainThreadAsync(() => Application.Current.MainPage.DisplayAlert("Check your internet connection and try again.", "", "Ok"));
                        IsBusy = false;
                        return;
                    }
                    // The subscription shows the cached list once the cache returns it.
                    // ShowDocument then closes the loading dialog.
                    App.cache.GetObject<ObservableCollection<DocumentDetail>>("Document" + SettingsService.ItineraryNo)
                                 .Subscribe(response =>
                                 {
                                     if (response == null)
                                     {
                                         Application.Current.MainPage.DisplayAlert("Check your internet connection and try again.", "", "Ok");
                                     }
                                     else
                                         ShowDocument(response);
                                 });
                    return;
                }

                ObservableCollection<DocumentDetail> documents = await GetDocumentsAsync();

                if (documents == null || documents.Count == 0)
                {
                    UserDialogs.Instance.HideLoading();
                    NoContentVisibility = true;
                    DocGalleryVisibility = false;
                    return;
                }

                //Magic to remove empty line which breaks the dynamc height at Listview
                foreach (var item in documents)
                {
                    item.DocDesc = item.DocDesc?.Replace("\r", "\n");
                }

                // ShowDocument runs before SaveDocuments, so the list appears before any file is
                // downloaded. SaveDocuments is not awaited.
                ShowDocument(documents);
                SaveDocuments(documents);
                // This stores the list before SaveDocuments has set any localPath. SaveDocuments
                // changes the same DocumentDetail objects and caches the list again at its end, so
                // the later entry holds the local paths.
                await App.cache.InsertObject("Document" + SettingsService.ItineraryNo, documents);
            }
            catch (Exception e)
            {
                UserDialogs.Instance.HideLoading();
                Crashes.TrackError(e, new Dictionary<string, string>{
                {"Account Code", SettingsService.Accountcode },
                {"Booking number" ,  SettingsService.BkgNo.ToString() },
                { "Last name", SettingsService.LoginLastName }
                });
            }
        }

        /// <summary>
        /// Downloads every document that has a path or URL into the app data directory and records
        /// where it was stored in localPath. The files are downloaded one at a time. A failure in
        /// one document is reported and skipped, so the others still download, and the failed one
        /// keeps no localPath.
        /// </summary>
        private async void SaveDocuments(ObservableCollection<DocumentDetail> docs)
        {
            var documentswithPath = docs.Where(x => !string.IsNullOrEmpty(x.docPath) || !string.IsNullOrEmpty(x.docUrl))?.ToList();
            if (documentswithPath != null)
            {
                foreach (var document in documentswithPath)
                {
                    try
                    {
                        // Falls back to docPath when there is no URL, so later opens use docUrl
                        // alone.
                        if (string.IsNullOrEmpty(document.docUrl))
                            document.docUrl = document.docPath;

                        document.DocDesc = document.DocDesc?.Replace("\r", "\n");
                        // The file is named after the description, or after fileName when the
                        // description is empty. The extension is added when the name lacks it. For
                        // example, DocDesc "Hotel\nvoucher" with docType ".pdf" becomes "Hotel
                        // voucher.pdf".
                        string filename = string.IsNullOrEmpty(document.DocDesc) ? document.fileName : document.DocDesc;

                        if (!filename.Contains(document.docType))
                            filename = filename.Replace("\n", " ") + document.docType;

                        string basePath = Path.GetFullPath(FileSystem.AppDataDirectory);
                        string filePath = Path.GetFullPath(Path.Combine(basePath, filename));
                        // The combined path is resolved and must still start with the app data
                        // directory plus a separator. A name such as "../x.pdf" resolves outside
                        // it and throws, which the catch reports for that document only.
                        if (!filePath.StartsWith(basePath.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar, StringComparison.Ordinal))
                            throw new InvalidOperationException("Document file name resolves outside the app data directory.");
                        var result = await ApiService.DownloadDocument(document.docUrl);
                        File.WriteAllBytes(filePath, result);
                        document.localPath = filePath;
                    }
                    catch (Exception ex)
                    {
                        Crashes.TrackError(ex, new Dictionary<string, string>{
                    {"Account Code", SettingsService.Accountcode },
                    {"Booking number" ,  SettingsService.BkgNo.ToString() },
                    { "Last name", SettingsService.LoginLastName }
                    });
                    }
                }
                // This second insert stores localPath for each document that downloaded. It uses
                // the same cache key as GetDocuments, so it overwrites that entry.
                App.cache.InsertObject("Document" + SettingsService.ItineraryNo, docs);
            }
        }

        public ObservableCollection<DocumentDetail> DocumentMainItems
        {
            get { return _documentMainItem; }
            set
            {
                if (value != _documentMainItem)
                {
                    _documentMainItem = value;
                    OnPropertyChanged("DocumentMainItems");
                }
            }
        }
        public string PageTitle
        {
            get { return _pageTitle; }
            set
            {
                if (value != _pageTitle)
                {
                    _pageTitle = value;
                    OnPropertyChanged("PageTitle");
                }
            }
        }

        public bool DocGalleryVisibility
        {
            get { return _docGalleryVisibility; }
            set
            {
                if (value != _docGalleryVisibility)
                {
                    _docGalleryVisibility = value;
                    OnPropertyChanged("DocGalleryVisibility");
                }
            }
        }
        public bool AddMoreVisibility
        {
            get { return _addMoreVisibility; }
            set
            {
                if (value != _addMoreVisibility)
                {
                    _addMoreVisibility = value;
                    OnPropertyChanged("AddMoreVisibility");
                }
            }
        }
        public bool NoContentVisibility
        {
            get { return _noContentVisibility; }
            set
            {
                if (value != _noContentVisibility)
                {
                    _noContentVisibility = value;
                    OnPropertyChanged("NoContentVisibility");
                }
            }
        }

        public bool CountryVisibility
        {
            get { return _countryVisibility; }
            set
            {
                if (value != _countryVisibility)
                {
                    _countryVisibility = value;
                    OnPropertyChanged("CountryVisibility");
                }
            }
        }

        public string PDFViewUri
        {
            get { return _pdfViewUri; }
            set
            {
                if (value != _pdfViewUri)
                {
                    _pdfViewUri = value;
                    OnPropertyChanged("PDFViewUri");
                }
            }
        }

        public bool PDFViewIsVisible
        {
            get { return _pdfViewIsVisible; }
            set
            {
                if (value != _pdfViewIsVisible)
                {
                    _pdfViewIsVisible = value;
                    OnPropertyChanged("PDFViewIsVisible");
                }
            }
        }

        public ObservableCollection<DocumentDetail> GalleryDocuments
        {
            get { return _galleryDocuments; }
            set
            {
                if (value != _galleryDocuments)
                {
                    _galleryDocuments = value;
                    OnPropertyChanged("GalleryDocuments");
                }
            }
        }
        public bool DocImgIsVisible
        {
            get { return _docImgIsVisible; }
            set
            {
                if (value != _docImgIsVisible)
                {
                    _docImgIsVisible = value;
                    OnPropertyChanged("DocImgIsVisible");
                }
            }
        }
        public bool DocDownloadable
        {
            get { return docDownloadable; }
            set
            {
                if (value != docDownloadable)
                {
                    docDownloadable = value;
                    OnPropertyChanged("DocDownloadable");
                }
            }
        }

        public ObservableCollection<CountryDetail> CountriesList
        {
            get { return _countriesList; }
            set
            {
                if (value != _countriesList)
                {
                    _countriesList = value;
                    OnPropertyChanged("CountriesList");
                }
            }
        }

        /// <summary>
        /// Both commands open the same upload flow. Each is a property with an expression body, so
        /// every read creates a new Command.
        /// </summary>
        public ICommand UploadDocumnetCommand => new Command(UploadMoreDocAsync);
        public ICommand AddMoreDocCommand => new Command(UploadMoreDocAsync);

        public ICommand DownloadDocCommand => new Command<object>(DownloadCountryDocAsync);
        public ICommand DownloadOrViewDocCommand => new Command<object>(DownloadOrViewDocAsync);

        /// <summary>
        /// A pull-to-refresh always fetches the document list and stores it under the "Document"
        /// cache key.
        /// </summary>
        public ICommand RefreshCommand => new Command(OnRefresh);

        /// <summary>
        /// If a refresh is already running, the call does nothing. Otherwise it fetches, shows the
        /// list, caches it and then clears IsRefreshing. On an error, the catch clears
        /// IsRefreshing, so a failed refresh does not block the next one.
        /// </summary>
        private async void OnRefresh()
        {
            try
            {
                if (!IsRefreshing)
                {
                    IsRefreshing = true;
                    var response = await GetDocumentsAsync();
                    ShowDocument(response);
                    // This insert is not awaited, so the refresh ends before the cache write
                    // finishes.
                    App.cache.InsertObject("Document" + SettingsService.ItineraryNo, response);
                    IsRefreshing = false;
                }
            }
            catch (Exception ex)
            {
                IsRefreshing = false;
                Crashes.TrackError(ex, new Dictionary<string, string>{
                {"Account Code", SettingsService.Accountcode },
                {"Booking number" ,  SettingsService.BkgNo.ToString() },
                { "Last name", SettingsService.LoginLastName }
                });
            }
        }

        /// <summary>
        /// Loads the trip's photos. Offline, it subscribes to the "Photos" cache entry, and a null
        /// result shows the connection alert. Online, it uses GetAndFetchLatest with the same key.
        /// Both paths end in ShowPhotos, which applies the photo filter.
        /// </summary>
        private async void GetPhotos()
        {
            try
            {
                Device.BeginInvokeOnMainThread(() => IsBusy = true);

                if (!await CheckNetwork.NetConnectedAsync())
                {
                    App.cache.GetObject<ObservableCollection<DocumentDetail>>("Photos" + SettingsService.ItineraryNo)
                                 .Subscribe(response =>
                                 {
                                     if (response == null)
                                     {
                                         Application.Current.MainPage.DisplayAlert("Check your internet connection and try again.", "", "Ok");
                                     }
                                     else
                                         ShowPhotos(response);
                                 });
                }
                else
                {
                    // Emits the trip's cached photos first and then the fetched list, and the fetch
                    // condition always returns true so it fetches every time. ShowPhotos can
                    // therefore run twice.
                    App.cache.GetAndFetchLatest("Photos" + SettingsService.ItineraryNo, () => GetDocumentsAsync(), (offset) => true)
                                 .Subscribe(response =>
                                 {
                                     if (response == null)
                                     {
                                         return;
                                     }
                                     else
                                         ShowPhotos(response);
                                 });
                }
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex, new Dictionary<string, string>{
                {"Account Code", SettingsService.Accountcode },
                {"Booking number" ,  SettingsService.BkgNo.ToString() },
                { "Last name", SettingsService.LoginLastName }
                });
            }
        }

        /// <summary>
        /// Fetches the country list for the itinerary and asks the API, one country after another,
        /// whether each has a document. For example, with three countries of which two have a
        /// document, it lists two, shows the country list and hides the no-content view.
        /// </summary>
        private async void GetCountries()
        {
            try
            {
                CountryResponseModel response = await GetCountriesAsync();
                // Only the countries whose entry document the server holds are listed.
                var countries = new ObservableCollection<CountryDetail>();
                foreach (var country in response.listObject)
                {
                    if (await CheckDocumentExistAsync(country))
                        countries.Add(country);
                }
                CountriesList = countries;
                CountryVisibility = countries.Count > 0;
                NoContentVisibility = countries.Count == 0;
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex, new Dictionary<string, string>{
                {"Account Code", SettingsService.Accountcode },
                {"Booking number" ,  SettingsService.BkgNo.ToString() },
                { "Last name", SettingsService.LoginLastName }
                });
            }
        }

        /// <summary>
        /// Filters a document list into GalleryDocuments and sets the flags for the current mode,
        /// then closes the loading dialog. The filter groups as (has path or URL and ".pdf") or
        /// ".png", ignoring case. For example, ".PDF" with a URL is kept, ".jpg" is dropped, and
        /// ".png" is kept even without a path or URL. A null list gives a null gallery.
        /// </summary>
        private void ShowDocument(ObservableCollection<DocumentDetail> documents)
        {
            // This only sets the flag before the filter runs. In "OD" mode it is recomputed from
            // the filtered list just below.
            NoContentVisibility = currentDocType == "OD" && (documents == null || documents?.Count == 0);
            
            GalleryDocuments = documents != null ? documents.Where(x => !(((string.IsNullOrEmpty(x.docPath) && string.IsNullOrEmpty(x.docUrl)) || x.docType.ToLower() != ".pdf") && (x.docType.ToLower() != ".jpg" && x.docType.ToLower() != ".jpeg")) || x.docType.ToLower() == ".png").ToObservableCollection() : null;

            if (currentDocType == "OD")
            {
                // In "OD" mode the no-content view follows the filtered gallery. The upload and
                // add-more buttons are left as they are, because nothing uploads in this mode.
                NoContentVisibility = GalleryDocuments == null || GalleryDocuments?.Count == 0;
                DocGalleryVisibility = GalleryDocuments?.Count > 0;
            }
            else
            {
                // In the upload modes an empty gallery shows the upload button, and a non-empty
                // one shows the gallery with the add-more button.
                UploadButtonVisibility = GalleryDocuments?.Count == 0;
                var showgallery = GalleryDocuments?.Count > 0;
                DocGalleryVisibility = showgallery;
                AddMoreVisibility = showgallery;
            }

            UserDialogs.Instance.HideLoading();
        }
        /// <summary>
        /// Keeps only items that have a URL, a documentType of "Photos" or "TripPhotos", and a
        /// ".jpg", ".jpeg" or ".png" extension, ignoring case. It then sets the same flags as the
        /// upload branch of ShowDocument. The no-content view is always hidden here, even when no
        /// photo passes the filter.
        /// </summary>
        private void ShowPhotos(ObservableCollection<DocumentDetail> documents)
        {
            NoContentVisibility = false;
            GalleryDocuments = documents.Where(x => { if (x.docUrl != null) return ((x.documentType == "Photos" || x.documentType == "TripPhotos")) && (x.docType.ToLower() == ".jpg" || x.docType.ToLower() == ".jpeg" || x.docType.ToLower() == ".png"); return false; }).ToObservableCollection();

            UploadButtonVisibility = GalleryDocuments?.Count == 0;
            var showgallery = GalleryDocuments?.Count > 0;
            DocGalleryVisibility = showgallery;
            AddMoreVisibility = showgallery;
            // As ShowDocument does: an upload's loading dialog closes once its list is shown.
            UserDialogs.Instance.HideLoading();
        }

        /// <summary>
        /// Requests storage read access if it is not already granted, and shows an alert if the
        /// user refuses. In "UD" mode it opens the file picker and then the name popup, and the
        /// upload continues in OnNameCallBack. In "UP" mode it opens the photo picker and uploads
        /// the result directly. In other modes, or when the picker is cancelled, it does nothing.
        /// </summary>
        async void UploadMoreDocAsync()
        {
            var status = await Permissions.CheckStatusAsync<Permissions.StorageRead>();

            if (status != PermissionStatus.Granted)
            {
                status = await Permissions.RequestAsync<Permissions.StorageRead>();

                if (status != PermissionStatus.Granted)
                {
                    Application.Current.MainPage.DisplayAlert("Alert", "We need to access storage permission", "ok");

                }
            }
            if (status == PermissionStatus.Granted)
            {
                if (currentDocType == "UD")
                {
                    SelectedFile = await FilePicker.PickAsync(null);
                    if (SelectedFile == null)
                    {
                        return;
                    }
                    DocumentNameDialogPage DocNamePopup = new DocumentNameDialogPage();
                    // A new popup is created for each pick, so each has one handler. The handler
                    // reads SelectedFile, which must be set before this point.
                    DocNamePopup.CallbackEvent += OnNameCallBack;
                    await Application.Current.MainPage.Navigation.PushPopupAsync(DocNamePopup);
                }
                else if (currentDocType == "UP")
                    await UploadDocumentAsync(await MediaPicker.PickPhotoAsync());
            }

        }

        /// <summary>
        /// The popup sends either "cancel" or the entered name. A name equal to "cancel" is treated
        /// as a cancel. Any other text becomes UploadDocType before the stored file is uploaded.
        /// </summary>
        private async void OnNameCallBack(object sender, object e)
        {
            try
            {
                string action = e.ToString();
                if (action == "cancel")
                {
                    return;
                }
                UploadDocType = action;
                await UploadDocumentAsync(SelectedFile);
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex, new Dictionary<string, string>{
                {"Account Code", SettingsService.Accountcode },
                {"Booking number" ,  SettingsService.BkgNo.ToString() },
                { "Last name", SettingsService.LoginLastName }
                });
            }

        }

        /// <summary>
        /// Accepts a file whose name contains ".jpg", ".jpeg", ".png" or ".pdf", and shows an alert
        /// for anything else. A null file, such as a cancelled photo pick, does nothing. A PDF is
        /// uploaded at once with type "Documents", even when a name was entered. An image goes
        /// through the crop popup first.
        /// </summary>
        public async Task UploadDocumentAsync(FileResult fileData)
        {
            try
            {
                if (fileData != null)
                {
                    // This is a substring test, not an extension test, so "a.pdf.txt" passes. The
                    // PDF test below ignores case as this one does, so "A.PDF" is uploaded as is.
                    if (fileData.FileName.ToLower().Contains(".jpg") ||
                        fileData.FileName.ToLower().Contains(".jpeg") ||
                        fileData.FileName.ToLower().Contains(".png") ||
                        fileData.FileName.ToLower().Contains(".pdf"))
                    {
                        var stream = await fileData.OpenReadAsync();

                        uploadingfileName = fileData.FileName;

                        if (fileData.FileName.ToLower().Contains(".pdf"))
                        {
                            UploadDocument(stream, uploadingfileName, "Documents");
                        }
                        else
                        {
                            // Images are read fully into memory for cropping. The cropped bytes
                            // come back through OnCropCallBack and are uploaded under the
                            // original file name.
                            DocumentCropView DocEditPopup = new DocumentCropView(StreamToByteArray(stream));
                            DocEditPopup.CallbackEvent += OnCropCallBack;
                            await Application.Current.MainPage.Navigation.PushPopupAsync(DocEditPopup);
                        }
                    }
                    else
                    {
                        await Application.Current.MainPage.DisplayAlert("Invalid file format", "Please select file of format .pdf, .jpg, .jpeg or .png ", "ok");
                    }
                }
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex, new Dictionary<string, string>{
                {"Account Code", SettingsService.Accountcode },
                {"Booking number" ,  SettingsService.BkgNo.ToString() },
                { "Last name", SettingsService.LoginLastName }
                });
            }
        }

        /// <summary>
        /// Builds the upload record from the session settings and the time, then sends the stream
        /// through AddDocument. On success it shows the list the server returns. On a failure
        /// result it shows the server's message. The method is not awaited by its callers, and it
        /// clears SelectedFile at its end whatever the outcome.
        /// </summary>
        private async void UploadDocument(Stream stream, string filename, string documentType)
        {
            try
            {
                Device.BeginInvokeOnMainThread(() => UserDialogs.Instance.ShowLoading("Uploading document"));
                DocumentDetail document = new DocumentDetail();
                document.accountCode = SettingsService.Accountcode;
                document.bkgNo = SettingsService.BkgNo;
                document.quoteNo = SettingsService.QuoteNo;
                document.documentType = documentType;
                document.CrDate = DateTime.UtcNow;
                document.fileName = filename;
                document.CrTime = DateTime.UtcNow;
                document.itineraryno = SettingsService.ItineraryNo;
                string myip = null;
                // The loop overwrites myip with each local address, so the record keeps the last
                // one returned, or null when there is none.
                foreach (IPAddress address in Dns.GetHostAddresses(Dns.GetHostName()))
                {
                    myip = address.ToString();
                }
                document.UpdPlace = myip;
                // The button is hidden before the request and shown again, as ShowDocument
                // decides, if the call fails.
                UploadButtonVisibility = false;
                Mobility.Models.Document.Document resDoc = await AddDocument(stream, document, filename);
                if (resDoc.Result != true)
                {
                    UserDialogs.Instance.HideLoading();
                    // The button comes back only when the gallery is empty. With existing items,
                    // the add-more button stays the way to retry.
                    UploadButtonVisibility = GalleryDocuments?.Count == 0;
                    await Application.Current.MainPage.DisplayAlert("Error", resDoc.Message, "ok");
                    return;
                }

                // The server returns the full refreshed list, which replaces the gallery. An empty
                // list leaves the current gallery in place, closes the dialog and brings back the button.
                if (resDoc.listObject.Count > 0)
                {
                    if (currentDocType == "UD")
                        ShowDocument(resDoc.listObject);
                    else if (currentDocType == "UP")
                        ShowPhotos(resDoc.listObject);
                }
                else
                {
                    UserDialogs.Instance.HideLoading();
                    UploadButtonVisibility = GalleryDocuments?.Count == 0;
                }

            }
            catch (Exception ex)
            {
                UserDialogs.Instance.HideLoading();
                UploadButtonVisibility = GalleryDocuments?.Count == 0;
                Crashes.TrackError(ex, new Dictionary<string, string>{
                {"Account Code", SettingsService.Accountcode },
                {"Booking number" ,  SettingsService.BkgNo.ToString() },
                { "Last name", SettingsService.LoginLastName }
                });
            }

            SelectedFile = null;
        }

        /// <summary>
        /// Removes itself from the downloader first, so it runs once for each download that
        /// subscribed. It closes the dialog and, unless the mode is "KBYG", opens the viewer for
        /// the tapped item with a delete callback that reloads the list.
        /// </summary>
        private async void OnFileDownloaded(object sender, Service.DownloadEventArgs e)
        {
            downloader.OnFileDownloaded -= OnFileDownloaded;
            Device.BeginInvokeOnMainThread(() => UserDialogs.Instance.HideLoading());
            if (!string.Equals(currentDocType, "KBYG"))
            {
                DocumentViewDialog docView = new DocumentViewDialog(docitem.SeqNo, ApiService, docitem.docUrl, docitem.fileName);
                docView.DeleteCallbackEvent += OnDeleteCallBack;
                await Application.Current.MainPage.Navigation.PushPopupAsync(docView);
            }
        }

        /// <summary>
        /// Handles a tap on a list item, which must be a DocumentDetail. Online, it downloads the
        /// item's file, builds a display file name, and then views an image, opens a local copy or
        /// saves and opens the downloaded bytes. Offline, it opens localPath under the built name.
        /// An item with no path or URL only closes the dialog. The "Document Opened" event is
        /// logged only on the open paths that do not return early.
        /// </summary>
        private async void DownloadOrViewDocAsync(object obj)
        {
            try
            {
                docitem = (DocumentDetail)obj;
                UserDialogs.Instance.ShowLoading();
                if (await CheckNetwork.NetConnectedAsync())
                {
                    if (!string.IsNullOrEmpty(docitem.docPath) || !string.IsNullOrEmpty(docitem.docUrl))
                    {
                        UserDialogs.Instance.HideLoading();
                        UserDialogs.Instance.ShowLoading("Downloading document...");
                        // docUrl is preferred, and docPath is used when the URL is empty.
                        // SaveDocuments applies the same rule.
                        string docURL = string.IsNullOrEmpty(docitem.docUrl) ? docitem.docPath : docitem.docUrl;

                        // The document is downloaded even when a local copy exists and gets opened
                        // instead, or it is an image for the viewer, so the bytes are unused then.
                        var result = await ApiService.DownloadDocument(docURL);
                        string filename = string.IsNullOrEmpty(docitem.DocDesc) ? docitem.fileName : docitem.DocDesc;

                        //Removing invalid chacaretors
                        filename = filename.Replace("\n", " ").Replace("/", "-").Replace("\'\'", "-");

                        // The extension is added only when the name lacks it. For example, "Visa"
                        // with ".pdf" becomes "Visa.pdf", while "Visa.pdf" stays as it is.
                        if (!filename.Contains(docitem.docType))
                            filename += docitem.docType;

                        // Images are viewed rather than opened: OnFileDownloaded shows them in the
                        // viewer (Close, Delete) once the background download is done. Only the
                        // page that started the download listens, and only for that download.
                        if (docitem.ImageDocVisibility)
                        {
                            downloader.OnFileDownloaded += OnFileDownloaded;
                            downloader.DownloadDocumentInBackground(docURL, filename);
                            return;
                        }

                        // A copy that SaveDocuments stored is opened when its file still exists.
                        // Otherwise the bytes just downloaded are saved and shown.
                        if (!string.IsNullOrEmpty(docitem.localPath) && File.Exists(docitem.localPath))
                        {
                            DependencyService.Get<IFileSaveAndOpen>().Open(filename, docitem.localPath);
                        }
                        else
                        {
                            DependencyService.Get<IFileSaveAndOpen>().SaveAndView(filename, result);
                        }
                        UserDialogs.Instance.HideLoading();
                    }
                    else
                    {
                        UserDialogs.Instance.HideLoading();
                        return;
                    }
                }
                else
                {
                    // Uses the offline naming rule from SaveDocuments, where only line breaks are
                    // changed and "/" is kept.
                    string filename = string.IsNullOrEmpty(docitem.DocDesc) ? docitem.fileName : docitem.DocDesc;
                    if (!filename.Contains(docitem.docType))
                        filename = filename.Replace("\n", " ") + docitem.docType;

                    DependencyService.Get<IFileSaveAndOpen>().Open(filename, docitem.localPath);
                    UserDialogs.Instance.HideLoading();
                }


                Analytics.TrackEvent("Document Opened", new Dictionary<string, string>
            {
              {"Account Code", SettingsService.Accountcode },
              {"Booking number" ,  SettingsService.BkgNo.ToString() },
              { "Last name", SettingsService.LoginLastName }
            });
            }
            catch (Exception ex)
            {
                UserDialogs.Instance.HideLoading();
                Crashes.TrackError(ex, new Dictionary<string, string>{
                {"Account Code", SettingsService.Accountcode },
                {"Booking number" ,  SettingsService.BkgNo.ToString() },
                { "Last name", SettingsService.LoginLastName }
                });
            }
        }

        /// <summary>
        /// Called after a delete in the viewer. It reloads the list for the current mode, and "VD"
        /// or other modes reload nothing.
        /// </summary>
        private void OnDeleteCallBack(object sender, string e)
        {
            if (currentDocType == "OD" || currentDocType == "UD")
            {
                GetDocuments();
            }
            else if (currentDocType == "UP")
            {
                GetPhotos();
            }
        }

        /// <summary>
        /// Downloads a country's entry document and saves and opens it under the last segment of
        /// its URL. For example, ".../a/b/c.pdf" is saved as "c.pdf". The parameter must be a
        /// CountryDetail.
        /// </summary>
        private async void DownloadCountryDocAsync(object obj)
        {
            try
            {
                CountryDetail item = (CountryDetail)obj;
                string filename = Path.GetFileName(item.documentUrl);
                UserDialogs.Instance.ShowLoading("Downloading document...");

                var result = await ApiService.DownloadDocument(item.documentUrl);
                DependencyService.Get<IFileSaveAndOpen>().SaveAndView(filename, result);
                UserDialogs.Instance.HideLoading();
            }
            catch (Exception ex)
            {
                UserDialogs.Instance.HideLoading();
                Crashes.TrackError(ex, new Dictionary<string, string>{
                {"Account Code", SettingsService.Accountcode },
                {"Booking number" ,  SettingsService.BkgNo.ToString() },
                { "Last name", SettingsService.LoginLastName }
                });
            }
        }

        /// <summary>
        /// Receives the cropped image bytes from the crop popup. A null result uploads nothing.
        /// Otherwise the bytes are wrapped in a stream and uploaded under the picked file's name,
        /// with UploadDocType as the type.
        /// </summary>
        private void OnCropCallBack(object sender, object e)
        {
            bitmap = (byte[])e;
            if (bitmap != null)
            {
                UploadDocument(ByteArrayToStream(bitmap), uploadingfileName, UploadDocType);
            }
        }

        #region ==== PUBLIC METHOD ====

        /// <summary>
        /// Asks the API whether a document exists for the country's code. GetCountries calls it
        /// once for each country.
        /// </summary>
        async Task<bool> CheckDocumentExistAsync(CountryDetail item)
        {
            return await ApiService.GetDocExistorNot(item.countryCode);
        }

        async Task<CountryResponseModel> GetCountriesAsync()
        {
            return await ApiService.GetCountryList(SettingsService.ItineraryNo);
        }

        async Task<ObservableCollection<DocumentDetail>> GetDocumentsAsync()
        {
            return await ApiService.GetAllDocuments(SettingsService.ItineraryNo);
        }

        async Task<Mobility.Models.Document.Document> AddDocument(Stream stream, DocumentDetail document, string originfilename)
        {
            return await ApiService.AddDocument(stream, document, originfilename);
        }

        /// <summary>
        /// Copies from the stream's current position to its end, so an image stream that was
        /// already partly read would lose its start.
        /// </summary>
        public byte[] StreamToByteArray(Stream input)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                input.CopyTo(ms);
                return ms.ToArray();
            }
        }
        /// <summary>
        /// Wraps the array without copying it. Position starts at 0, so the upload reads from the
        /// first byte.
        /// </summary>
        public Stream ByteArrayToStream(byte[] bytes)
        {
            MemoryStream stream = new MemoryStream(bytes);
            stream.Position = 0;
            return stream;
        }
        #endregion

        #region PROPERTIES
        /// <summary>
        /// Shown when the gallery is empty in an upload mode. UploadDocument hides it while a
        /// request runs and sets it again once the request ends.
        /// </summary>
        public bool UploadButtonVisibility
        {
            get { return _uploadButtonVisibility; }
            set
            {
                if (value != _uploadButtonVisibility)
                {
                    _uploadButtonVisibility = value;
                    OnPropertyChanged("UploadButtonVisibility");
                }
            }

        }

        #endregion
    }
}
