/*
 * Resource dictionary filled from its paired XAML, with one shared static instance.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mobility.Style
{
    public partial class BELLENOStyle : ResourceDictionary
    {
        /// <summary>
        /// Public constructor means separate copies can exist besides this shared one.
        /// </summary>
        public static BELLENOStyle Instance { get; } = new BELLENOStyle();

        public BELLENOStyle()
        {
            InitializeComponent();
        }
    }
}
