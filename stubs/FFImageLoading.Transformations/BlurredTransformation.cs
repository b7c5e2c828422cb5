// Stands in for FFImageLoading.Transformations.BlurredTransformation (blur by a radius); here it
// carries the radius the app gives it from XAML.
using FFImageLoading.Work;

namespace FFImageLoading.Transformations
{
    public class BlurredTransformation : ITransformation
    {
        public double Radius { get; set; }
    }
}
