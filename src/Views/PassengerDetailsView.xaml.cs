using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mobility.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PassengerDetailsView : ContentPage
    {
        /// <summary>
        /// Tracks the expanders that are currently open. Expander_PropertyChanged keeps it up to
        /// date, so CollapsAll_Tapped only touches these expanders.
        /// </summary>
        private List<Expander> expandedViews = new List<Expander>();
        public PassengerDetailsView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Helps to hold the references of expanded view expanders
        /// </summary>
        private void Expander_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            var expandedView = sender as Expander;
            // The Contains checks keep each expander in the list at most once. Property changes
            // that leave State neither Expanded nor Collapsed match neither branch and leave the
            // list unchanged.
            if(expandedView.State == ExpandState.Expanded && !expandedViews.Contains(expandedView))
            {
                expandedViews.Add(expandedView);
            }
            else if(expandedView.State == ExpandState.Collapsed && expandedViews.Contains(expandedView))
            {
                expandedViews.Remove(expandedView);
            }
           
        }

        /// <summary>
        /// Helps to collapse all expanded view expanders
        /// </summary>
        private void CollapsAll_Tapped(object sender, EventArgs e)
        {
            expandedViews.ForEach(x => x.IsExpanded = false);
            // Emptying the list after collapsing keeps it matching the now-closed expanders, so a
            // repeated tap does nothing.
            expandedViews.Clear();
        }
    }
}
