// Stands in for Xamarin.Forms.PancakeView.Border: the outline drawn around a PancakeView.
namespace Xamarin.Forms.PancakeView
{
    public class Border
    {
        public Color Color { get; set; } = Color.Default;

        public int Thickness { get; set; }
    }
}
