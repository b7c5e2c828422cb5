// Stands in for SkiaSharp.Views.Forms.Extensions: converts a Xamarin.Forms colour (0..1 channels) to a
// SkiaSharp colour (0..255 channels).
using System;
using Xamarin.Forms;

namespace SkiaSharp.Views.Forms
{
    public static class Extensions
    {
        public static SKColor ToSKColor(this Color color)
        {
            return new SKColor(ToByte(color.R), ToByte(color.G), ToByte(color.B), ToByte(color.A));
        }

        static byte ToByte(double channel)
        {
            return (byte)Math.Round(Math.Min(1.0, Math.Max(0.0, channel)) * 255.0);
        }
    }
}
