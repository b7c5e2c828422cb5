// Stands in for SkiaSharp.Views.Forms.SKCanvasView: a view drawn by its PaintSurface handlers.
// InvalidateSurface draws at once onto an off-screen surface the size of the view (its laid-out
// size, else its size request, else 300 x 300).
using System;
using Xamarin.Forms;

namespace SkiaSharp.Views.Forms
{
    public class SKCanvasView : View
    {
        const int UnknownSize = 300;

        public static readonly BindableProperty EnableTouchEventsProperty =
            BindableProperty.Create(nameof(EnableTouchEvents), typeof(bool), typeof(SKCanvasView), false);

        public event EventHandler<SKPaintSurfaceEventArgs> PaintSurface;

        public bool EnableTouchEvents
        {
            get { return (bool)GetValue(EnableTouchEventsProperty); }
            set { SetValue(EnableTouchEventsProperty, value); }
        }

        public void InvalidateSurface()
        {
            var info = new SKImageInfo(PixelSize(Width, WidthRequest), PixelSize(Height, HeightRequest));
            using (var surface = SKSurface.Create(info))
            {
                if (surface == null)
                {
                    throw new InvalidOperationException($"Could not create a {info.Width} x {info.Height} drawing surface.");
                }
                OnPaintSurface(new SKPaintSurfaceEventArgs(surface, info));
                surface.Canvas.Flush();
            }
        }

        protected virtual void OnPaintSurface(SKPaintSurfaceEventArgs e)
        {
            PaintSurface?.Invoke(this, e);
        }

        static int PixelSize(double laidOut, double requested)
        {
            var size = laidOut > 0 ? laidOut : requested > 0 ? requested : UnknownSize;
            return Math.Max(1, (int)Math.Ceiling(size));
        }
    }
}
