/*
 * Draws a time label on a SkiaSharp canvas, outlined by a rounded black rectangle. The text comes
 * from the bindable TimeInText. Every write to that property, whether from code or a binding, asks
 * the surface to repaint, and OnPaintSurface then renders the current string.
 */
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Xamarin.Forms;

namespace Mobility.Controls
{
    public class RoundTimeView: SKCanvasView
    {
        public RoundTimeView()
        {
        }

        public string TimeInText
        {
            get
            {

                // A null value reads as an empty string, so DrawText never receives null.
                return (string)GetValue(TimeInTextProperty) ?? string.Empty;
            }
            set
            {
               
                SetValue(TimeInTextProperty, value);
                
                // Forces OnPaintSurface to run again with the new text.
                InvalidateSurface();
               
            }
        }

        /// <summary>
        /// The callback writes back through the property setter so that binding updates also reach
        /// InvalidateSurface. Setting the same value again raises no further change, so the
        /// callback does not loop.
        /// </summary>
        public static readonly BindableProperty TimeInTextProperty =
            BindableProperty.Create(propertyName: nameof(TimeInText),
                                   returnType: typeof(string),
                                declaringType: typeof(RoundTimeView),
                                defaultValue: "09:00 AM",
                                defaultBindingMode: BindingMode.OneWay,
                              propertyChanged: (currentControl, oldValue, newValue) => ((RoundTimeView)currentControl).TimeInText = (string)newValue);



        protected override void OnPaintSurface(SKPaintSurfaceEventArgs e)
        {
            // Canvas info

            var width = e.Info.Size.Width;
            var height = e.Info.Size.Height;
            SKCanvas canvas = e.Surface.Canvas;

            // Init canvas

            canvas.Clear(SKColors.Transparent);

            var backpaint = new SKPaint();

            backpaint.IsAntialias = true;
            backpaint.Style = SKPaintStyle.Stroke;
            backpaint.Color = Color.Black.ToSKColor();

            // The outline uses fixed numbers: it starts at (5,5), is 200 pixels wide, matches the
            // surface height and has a corner radius of 48. It ignores the canvas width.
            canvas.DrawRoundRect(5, 5, 200, height, 48, 48,backpaint);

            var paint = new SKPaint();
            paint.TextSize = 32;

            paint.Color = SKColors.Black;

            // The baseline sits at y=48, with text 32 pixels high starting at x=40, inside the
            // rectangle's left curve.
            canvas.DrawText(TimeInText, 40, 48, paint);


        }
    }
}
