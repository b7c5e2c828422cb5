/*
 * Builds a profile form in code: a title picker, text entries and gender buttons bound to paths on
 * the auto-wired view model, stacked inside a scroll view. The constructor wires the view model,
 * builds the controls, then picks a background from the system theme.
 */
using System;
using System.Collections.ObjectModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Mobility.Custom;
using Mobility.ViewModels;
using Mobility.ViewModels.Base;

namespace Mobility.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProfileView : ContentPage
    {
        readonly bool IsDarkTheme;
        public ProfileView()
        {
            try
            {
                ViewModelLocator.SetAutoWireViewModel(this, true);
                InitializeComponent();
                IsDarkTheme = Application.Current.RequestedTheme != OSAppTheme.Light;
                // Only the light theme gets near-white (250, 250, 250); any other theme gets
                // black.
                BackgroundColor = !IsDarkTheme ? Color.FromRgb(250, 250, 250) : Color.Black;
            }
            catch(Exception e)
            {
                System.Diagnostics.Debug.WriteLine(e.ToString());
            }            
        }

        /// <summary>
        /// Both the postcode return key and the Submit button run SubmitCommand, but the button
        /// shows only while IsEditable is true.
        /// </summary>
        private void InitializeComponent()
        {
            var backBehavior = new BackButtonBehavior();
            backBehavior.SetBinding(BackButtonBehavior.CommandProperty, new Binding("BindingContext.BackCommand", source: this));
            Shell.SetBackButtonBehavior(this, backBehavior);

            title = new BorderlessPicker { Title = "Title" };
            title.SetBinding(Picker.ItemsSourceProperty, new Binding("TitleData", BindingMode.TwoWay));
            title.SetBinding(Picker.SelectedItemProperty, new Binding("UserData.Title", BindingMode.TwoWay));

            fname = CreateEntry("First name", "UserData.FName");
            mname = CreateEntry("Middle name", "UserData.MName");
            lname = CreateEntry("Last name", "UserData.LName");
            knownas = CreateEntry("Known as", "UserData.KnownAs");

            var maleButton = new Button { Text = "Male", CommandParameter = "1" };
            maleButton.SetBinding(Button.CommandProperty, "SelectGender");
            var femaleButton = new Button { Text = "Female", CommandParameter = "2" };
            femaleButton.SetBinding(Button.CommandProperty, "SelectGender");
            var otherButton = new Button { Text = "Other", CommandParameter = "3" };
            otherButton.SetBinding(Button.CommandProperty, "SelectGender");
            var genderLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children = { maleButton, femaleButton, otherButton }
            };

            email = CreateEntry("E-mail", "UserData.EMailId");
            email.Keyboard = Keyboard.Email;
            phone = CreateEntry("Mobile number", "UserData.MobileNo");
            phone.Keyboard = Keyboard.Telephone;
            addressline1 = CreateEntry("Address line 1", "UserData.Add1");
            addressline2 = CreateEntry("Address line 2", "UserData.Add2");
            city = CreateEntry("City", "UserData.City");
            countyorstate = CreateEntry("County / State", "UserData.State");
            postcode = CreateEntry("Postcode", "UserData.Zip");
            postcode.SetBinding(Entry.ReturnCommandProperty, "SubmitCommand");

            var country = new BorderlessEntry { Placeholder = "Country" };
            country.SetBinding(Entry.TextProperty, new Binding("UserData.Country", BindingMode.TwoWay));

            var submitButton = new Button { Text = "Submit" };
            submitButton.SetBinding(Button.CommandProperty, "SubmitCommand");
            submitButton.SetBinding(IsVisibleProperty, new Binding("IsEditable", BindingMode.TwoWay));

            Content = new ScrollView
            {
                Content = new StackLayout
                {
                    Padding = new Thickness(20),
                    Spacing = 10,
                    Children =
                    {
                        title, fname, mname, lname, knownas, genderLayout,
                        email, phone, addressline1, addressline2, city,
                        countyorstate, postcode, country, submitButton
                    }
                }
            };
        }

        /// <summary>
        /// The path is resolved against the page's binding context, so "UserData.City" edits the
        /// view model's UserData.City in both directions.
        /// </summary>
        private static BorderlessEntry CreateEntry(string placeholder, string path)
        {
            var entry = new BorderlessEntry { Placeholder = placeholder };
            entry.SetBinding(Entry.TextProperty, new Binding(path, BindingMode.TwoWay));
            return entry;
        }
    }
}
