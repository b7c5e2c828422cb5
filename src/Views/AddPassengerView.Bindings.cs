/*
 * Connects the passenger-entry page's controls to a new AddPassengerViewModel: string-path
 * bindings are attached to the title picker, name entries, birth date and passport fields, and the
 * view model then becomes the binding context they resolve against.
 */
using FFImageLoading.Helpers;
using FFImageLoading.Transformations;
using Mobility.Models.DALVEVEX;
using Mobility.ViewModels;
using Newtonsoft.Json;
using Refit;
using Xamarin.CommunityToolkit.Effects;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.PancakeView;
using Xamarin.Forms.Shapes;
using Xamarin.Forms.Xaml;

namespace Mobility.Views
{
    public partial class AddPassengerView : ContentPage
    {
        AddPassengerViewModel vm;
        public AddPassengerView()
        {
            // Runs first because it creates the named controls used below, so calling
            // ApplyBindings earlier would touch null fields.
            InitializeComponent();
            ApplyBindings();
            BindableLayout.SetItemTemplate(fflist, new DataTemplate(LoadFrequentFlyerTemplate));
            // Assigned last, so the bindings set above stay unresolved until this point, when each
            // path is looked up on the new view model.
            this.BindingContext = vm = new AddPassengerViewModel();
        }

        void ApplyBindings()
        {
            title.SetBinding(Picker.ItemsSourceProperty, "TitleData");
            // The title chosen from the TitleData list is written back to SelectedTitle.
            title.SetBinding(Picker.SelectedItemProperty, "PassangerDetail.PassangerDetails.SelectedTitle");
            fname.SetBinding(Entry.TextProperty, "PassangerDetail.PassangerDetails.Firstname");
            mname.SetBinding(Entry.TextProperty, "PassangerDetail.PassangerDetails.Middlename");
            lname.SetBinding(Entry.TextProperty, "PassangerDetail.PassangerDetails.Lastname");
            dob.SetBinding(DatePicker.DateProperty, "PassangerDetail.PassangerDetails.Dateofbirth");
            ppno.SetBinding(Entry.TextProperty, "PassangerDetail.PassportDetail.Passportno");
            ppissuedate.SetBinding(DatePicker.DateProperty, "PassangerDetail.PassportDetail.Issuedate");
            ppexpirydate.SetBinding(DatePicker.DateProperty, "PassangerDetail.PassportDetail.Expirydate");
        }
    }
}
