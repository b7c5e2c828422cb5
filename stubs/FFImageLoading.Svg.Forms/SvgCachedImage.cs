// Stands in for FFImageLoading.Svg.Forms.SvgCachedImage: a CachedImage whose sources are SVG files.
using FFImageLoading.Forms;

namespace FFImageLoading.Svg.Forms
{
    public class SvgCachedImage : CachedImage
    {
    }
}
