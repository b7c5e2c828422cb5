using Mobility.Models.DALVEVEX;
using Xamarin.Forms;

namespace Mobility.Views
{
    public partial class PassengerDetailsView : ContentPage
    {
        #region Passenger Form
        /// <summary>
        /// Builds the passenger form; every binding uses a path relative to the page's
        /// BindingContext, so the form shows nothing until that context is set to a Client.
        /// </summary>
        private View CreatePassengerForm()
        {
            var fullNameLabel = new Label();
            // One-way binding: FullName is only read here, so the label refreshes only if Client
            // raises a change notification for FullName when the name parts change.
            fullNameLabel.SetBinding(Label.TextProperty, nameof(Client.FullName));

            var titleEntry = new Entry();
            // TwoWay writes each edit straight back to the passenger record, with no save or
            // cancel step.
            titleEntry.SetBinding(Entry.TextProperty, nameof(Client.Title), BindingMode.TwoWay);

            var firstnameEntry = new Entry();
            firstnameEntry.SetBinding(Entry.TextProperty, nameof(Client.Firstname), BindingMode.TwoWay);

            var middlenameEntry = new Entry();
            middlenameEntry.SetBinding(Entry.TextProperty, nameof(Client.Middlename), BindingMode.TwoWay);

            var lastnameEntry = new Entry();
            lastnameEntry.SetBinding(Entry.TextProperty, nameof(Client.Lastname), BindingMode.TwoWay);

            var dateofbirthPicker = new DatePicker();
            // DatePicker.Date is a non-nullable DateTime, so Dateofbirth must convert to it.
            dateofbirthPicker.SetBinding(DatePicker.DateProperty, nameof(Client.Dateofbirth), BindingMode.TwoWay);

            var genderEntry = new Entry();
            genderEntry.SetBinding(Entry.TextProperty, nameof(Client.Gender), BindingMode.TwoWay);

            var relationEntry = new Entry();
            relationEntry.SetBinding(Entry.TextProperty, nameof(Client.Relation), BindingMode.TwoWay);

            return new StackLayout
            {
                Children =
                {
                    fullNameLabel,
                    titleEntry,
                    firstnameEntry,
                    middlenameEntry,
                    lastnameEntry,
                    dateofbirthPicker,
                    genderEntry,
                    relationEntry
                }
            };
        }
        #endregion
    }
}
