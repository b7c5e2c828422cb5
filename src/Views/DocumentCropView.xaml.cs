/*
 * Decodes image bytes into a bitmap, shows it in a cropping canvas inside a popup, and returns the
 * crop as JPEG bytes through CallbackEvent. Rotate adds a canvas view whose paint handler turns
 * the working bitmap a quarter turn clockwise and draws it. Save reads the crop, encodes it,
 * closes the popup and then raises the event. rotatedBitmap is shared between paint calls, and
 * each paint replaces it with its rotated copy.
 */
using System;
using System.IO;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using Mobility.Controls;
using Mobility.Helper.ImageCrop;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Xamarin.Essentials;


namespace Mobility.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DocumentCropView : PopupPage
    {
        PhotoCropperCanvasView photoCropper;
        SKBitmap rotatedBitmap;
        SKBitmap bitmap;
        SKBitmap croppedBitmap;
        public DocumentCropView(byte[] dataArray)
        {
            InitializeComponent();

            bitmap = SKBitmap.Decode(dataArray);
            // Both fields start as the same instance; rotation later swaps the rotatedBitmap
            // reference rather than changing the decoded bitmap.
            rotatedBitmap = bitmap;
            Console.WriteLine("Bitmap size" + bitmap.IsEmpty);
            photoCropper = new PhotoCropperCanvasView(bitmap);
            // Add the PhotoCropperCanvasView to the host
            canvasViewHost.Children.Add(photoCropper);
        }

        /// <summary>
        /// Subscribers receive the encoded JPEG byte array as the data argument.
        /// </summary>
        public event EventHandler<Object> CallbackEvent;
        private void InvokeCallback(Object data)
        {
            CallbackEvent?.Invoke(this, data);
        }

        void Handle_Clicked_Rotate(object sender, System.EventArgs e)
        {
            Console.WriteLine("Rotate click");
            // Create SKCanvasView
            SKCanvasView canvasView = new SKCanvasView();
            canvasView.PaintSurface += OnCanvasRotateViewPaintSurface;
            canvasViewHost.Children.Add(canvasView);
        }

        void OnCanvasRotateViewPaintSurface(object sender, SKPaintSurfaceEventArgs e)
        {
            SKImageInfo info = e.Info;
            SKSurface surface = e.Surface;
            SKCanvas canvas = surface.Canvas;
            // The target swaps width and height and receives the image turned 90 degrees clockwise.
            SKBitmap target = new SKBitmap(rotatedBitmap.Height, rotatedBitmap.Width);
            using (SKCanvas rotateCanvas = new SKCanvas(target))
            {
                // Translate then rotate maps source (x, y) to (sourceHeight - y, x); for a 400x300
                // source the target is 300x400 and source corner (0, 0) lands at (300, 0), the
                // top-right.
                rotateCanvas.Translate(target.Width, 0);
                rotateCanvas.RotateDegrees(90);
                rotateCanvas.DrawBitmap(rotatedBitmap, 0, 0);
            }

            canvas.Clear();

            // Draw bitmap
            canvas.DrawBitmap(target, info.Rect, BitmapStretch.Uniform,
                              BitmapAlignment.Center, BitmapAlignment.Center);
            // Keeping the target means the next paint rotates from this result, adding another
            // quarter turn.
            rotatedBitmap = target;
        }

        async void Handle_Clicked_Close(object sender, System.EventArgs e) //cancel button function 
        {
            Console.WriteLine("Cancel click");
            await Application.Current.MainPage.Navigation.PopPopupAsync(); //close popup view

        }

        async void Handle_Clicked_Save(object sender, System.EventArgs e) //save button function 
        {
            Console.WriteLine("Save click");
            croppedBitmap = photoCropper.CroppedBitmap;

            // Create SKCanvasView
            SKCanvasView canvasView = new SKCanvasView();
            canvasView.PaintSurface += OnCanvasViewPaintSurface;
            canvasViewHost.Children.Add(canvasView);

            using var memStream = new MemoryStream();
            using var wstream = new SKManagedWStream(memStream);
            // Quality 100 is the top of the 0 to 100 JPEG range.
            croppedBitmap.Encode(wstream, SKEncodedImageFormat.Jpeg, 100);
            var data = memStream.ToArray();
            // The popup is closed before subscribers get the bytes.
            await Application.Current.MainPage.Navigation.PopPopupAsync(); //close popup view
            InvokeCallback(data);

        }
        void OnCanvasViewPaintSurface(object sender, SKPaintSurfaceEventArgs args)
        {

            SKImageInfo info = args.Info;
            SKSurface surface = args.Surface;
            SKCanvas canvas = surface.Canvas;
            canvas.Clear();

            // Uniform stretch keeps the crop's aspect ratio and centers it within the surface.
            canvas.DrawBitmap(croppedBitmap, info.Rect, BitmapStretch.Uniform,
                              BitmapAlignment.Center, BitmapAlignment.Center);
        }


    }


}
