/*
 * Page that exposes a DALVEVEXDetail object to its own XAML bindings, raising a change
 * notification whenever a different value is assigned so bound views re-read it.
 */
using System.Runtime.CompilerServices;
using Mobility.Models.DALVEVEX;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.CommunityToolkit.Helpers;

namespace Mobility.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HolidayCostSummaryView : ContentPage
    {
        DALVEVEXDetail _DALVEVEXDetail { get; set; }
        public DALVEVEXDetail DALVEVEXDetail
        {
            get => _DALVEVEXDetail;

            set
            {
                // Equal assignments return early, avoiding a redundant notification and binding
                // refresh.
                if (_DALVEVEXDetail == value)
                    return;

                _DALVEVEXDetail = value;
                // With no argument, the caller's name, DALVEVEXDetail, is reported as the changed
                // property.
                OnPropertyChanged();
            }
        }

        public HolidayCostSummaryView()
        {
            InitializeComponent();
            // The page binds to itself, so XAML paths like DALVEVEXDetail.TourCost.TotalCost resolve
            // against the DALVEVEXDetail property.
            BindingContext = this;
        }
    }
}
