// Stands in for FFImageLoading.Work.ITransformation: the common type of the image transformations
// a CachedImage holds in its Transformations list.
namespace FFImageLoading.Work
{
    public interface ITransformation
    {
    }
}
