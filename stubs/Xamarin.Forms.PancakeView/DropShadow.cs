// Stands in for Xamarin.Forms.PancakeView.DropShadow: the shadow drawn under a PancakeView.
namespace Xamarin.Forms.PancakeView
{
    public class DropShadow
    {
        public float BlurRadius { get; set; }
    }
}
