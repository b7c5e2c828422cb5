/*
 * A NavigationPage built from XAML, with an optional root page, that can skip layout on resize and
 * exposes a bindable AppBarTras flag.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mobility.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CustomNavigationView : NavigationPage
    {
        /// <summary>
        /// The flag defaults to false and binds two-way by default, so views bound to it can also
        /// write it back.
        /// </summary>
        public static readonly BindableProperty AppBarTrasProperty =
            BindableProperty.Create("CustomNavigationView", typeof(bool), typeof(CustomNavigationView), false, BindingMode.TwoWay, null, null, null, null, null);
        protected override void OnSizeAllocated(double width, double height)
        {
            // While IgnoreLayoutChange is true, size changes never reach the base class, so the
            // page keeps its previous layout.
            if (!IgnoreLayoutChange)
                base.OnSizeAllocated(width, height);
        }

        public bool IgnoreLayoutChange { get; set; } = false;

        public CustomNavigationView()
        {
            InitializeComponent();
        }

        public CustomNavigationView(Page root) : base(root)
        {
            InitializeComponent();
        }

        public bool AppBarTras
        {
            get { return (bool)GetValue(AppBarTrasProperty); }
            set { SetValue(AppBarTrasProperty, value); }
        }
    }
}
