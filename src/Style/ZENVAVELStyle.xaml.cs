/*
 * Resource dictionary whose entries are loaded from its paired XAML markup.
 */
using Xamarin.Forms;

namespace Mobility.Style
{
    public partial class ZENVAVELStyle : ResourceDictionary
    {
        /// <summary>
        /// Shared instance built once, though the public constructor allows others.
        /// </summary>
        public static ZENVAVELStyle Instance { get; } = new ZENVAVELStyle();

        public ZENVAVELStyle()
        {
            InitializeComponent();
        }

    }
}
