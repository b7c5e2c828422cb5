// Stands in for FFImageLoading.Transformations.CircleTransformation (crop to a circle with a
// border); here it carries the border settings the app gives it from XAML and C#.
using FFImageLoading.Work;

namespace FFImageLoading.Transformations
{
    public class CircleTransformation : ITransformation
    {
        public double BorderSize { get; set; }

        public string BorderHexColor { get; set; }
    }
}
