/*
 * Defines a XAML-loaded resource dictionary and exposes one shared static instance of it.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mobility.Style
{
    public partial class SOLDEVOStyle : ResourceDictionary
    {
        public static SOLDEVOStyle Instance { get;} = new SOLDEVOStyle();
        
        public SOLDEVOStyle ()
        {
            // Loads the resources declared in the paired XAML file into this dictionary.
            InitializeComponent ();
        }
    }
}
