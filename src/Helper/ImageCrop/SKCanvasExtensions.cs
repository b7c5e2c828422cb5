using SkiaSharp;

namespace Mobility.Helper.ImageCrop
{
    /// <summary>
    /// Draws a bitmap into a rectangle the way Image.Aspect places a picture: stretched, fitted or
    /// filled, and aligned inside the rectangle where it does not fill it.
    /// </summary>
    public static class SKCanvasExtensions
    {
        public static void DrawBitmap(this SKCanvas canvas, SKBitmap bitmap, SKRect dest,
                                      BitmapStretch stretch,
                                      BitmapAlignment horizontal = BitmapAlignment.Center,
                                      BitmapAlignment vertical = BitmapAlignment.Center,
                                      SKPaint paint = null)
        {
            SKRect display = CalculateDisplayRect(dest, bitmap.Width, bitmap.Height, stretch, horizontal, vertical);
            canvas.Save();
            // UniformToFill overflows the rectangle; what falls outside it is not drawn.
            canvas.ClipRect(dest);
            canvas.DrawBitmap(bitmap, display, paint);
            canvas.Restore();
        }

        /// <summary>
        /// Where a bitmap of the given size lands inside dest.
        /// </summary>
        public static SKRect CalculateDisplayRect(SKRect dest, float bmpWidth, float bmpHeight,
                                                  BitmapStretch stretch, BitmapAlignment horizontal, BitmapAlignment vertical)
        {
            float width = bmpWidth;
            float height = bmpHeight;
            switch (stretch)
            {
                case BitmapStretch.Fill:
                    return dest;
                case BitmapStretch.Uniform:
                case BitmapStretch.UniformToFill:
                    float scaleX = dest.Width / bmpWidth;
                    float scaleY = dest.Height / bmpHeight;
                    float scale = stretch == BitmapStretch.Uniform ? System.Math.Min(scaleX, scaleY) : System.Math.Max(scaleX, scaleY);
                    width = scale * bmpWidth;
                    height = scale * bmpHeight;
                    break;
            }
            float left = Align(dest.Left, dest.Width, width, horizontal);
            float top = Align(dest.Top, dest.Height, height, vertical);
            return new SKRect(left, top, left + width, top + height);
        }

        static float Align(float start, float room, float size, BitmapAlignment alignment)
        {
            switch (alignment)
            {
                case BitmapAlignment.Center:
                    return start + (room - size) / 2;
                case BitmapAlignment.End:
                    return start + room - size;
                default:
                    return start;
            }
        }
    }
}
