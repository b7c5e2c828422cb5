/*
 * Resource dictionary filled from its paired XAML, with one shared static instance.
 */
using Xamarin.Forms;

namespace Mobility.Style
{
    public partial class ALVONIXStyle : ResourceDictionary
    {


        public ALVONIXStyle()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Created once, when the type is first initialized.
        /// </summary>
        public static ALVONIXStyle Instance { get; } = new ALVONIXStyle();
    }
}
