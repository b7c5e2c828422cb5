using SkiaSharp;
using SkiaSharp.Views.Forms;

namespace Mobility.Helper.ImageCrop
{
    /// <summary>
    /// Shows a photo fitted to the view with the crop frame drawn over it; CroppedBitmap is the
    /// part of the photo inside the frame. The frame starts around the whole photo.
    /// </summary>
    public class PhotoCropperCanvasView : SKCanvasView
    {
        readonly SKBitmap bitmap;
        // In the photo's own pixels.
        readonly SKRect cropRect;

        public PhotoCropperCanvasView(SKBitmap bitmap)
        {
            this.bitmap = bitmap;
            cropRect = new SKRect(0, 0, bitmap.Width, bitmap.Height);
        }

        public SKBitmap CroppedBitmap
        {
            get
            {
                SKRect dest = new SKRect(0, 0, cropRect.Width, cropRect.Height);
                SKBitmap croppedBitmap = new SKBitmap((int)cropRect.Width, (int)cropRect.Height);
                using (SKCanvas canvas = new SKCanvas(croppedBitmap))
                {
                    canvas.DrawBitmap(bitmap, cropRect, dest);
                }
                return croppedBitmap;
            }
        }

        protected override void OnPaintSurface(SKPaintSurfaceEventArgs args)
        {
            base.OnPaintSurface(args);
            SKCanvas canvas = args.Surface.Canvas;
            canvas.Clear(SKColors.Gray);

            SKRect dest = args.Info.Rect;
            canvas.DrawBitmap(bitmap, dest, BitmapStretch.Uniform, BitmapAlignment.Center, BitmapAlignment.Center);

            // The frame is drawn where the crop rectangle lands on the fitted photo.
            SKRect shown = SKCanvasExtensions.CalculateDisplayRect(dest, bitmap.Width, bitmap.Height,
                                                                   BitmapStretch.Uniform, BitmapAlignment.Center, BitmapAlignment.Center);
            float scale = shown.Width / bitmap.Width;
            SKRect frame = new SKRect(shown.Left + scale * cropRect.Left, shown.Top + scale * cropRect.Top,
                                      shown.Left + scale * cropRect.Right, shown.Top + scale * cropRect.Bottom);
            using (SKPaint edge = new SKPaint { Style = SKPaintStyle.Stroke, Color = SKColors.White, StrokeWidth = 3 })
            {
                canvas.DrawRect(frame, edge);
            }
        }
    }
}
