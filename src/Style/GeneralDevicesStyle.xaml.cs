namespace Mobility.Style {
	
	//This class provide Devices Style
	public partial class GeneralDevicesStyle : global::Xamarin.Forms.ResourceDictionary {
		
		public GeneralDevicesStyle() {
			this.InitializeComponent();
		}
		public static GeneralDevicesStyle SharedInstance { get; } = new GeneralDevicesStyle();
	}
}
