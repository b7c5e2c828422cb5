/*
 * Code-behind for a page that assigns its list's item template in code and paints a circular
 * marker on a SkiaSharp canvas. The marker is a white filled circle with a drop shadow, with an
 * outline in the app's "Primary" color resource drawn over it. One paint object serves both
 * passes.
 */
using Xamarin.Forms;
using SkiaSharp;
using SkiaSharp.Views.Forms;


namespace Mobility.Views
{
    public partial class ItineraryView : ContentPage
    {
        public ItineraryView()
        {
            // This must run first, so that ItemsListView exists before its template is assigned.
            InitializeComponent();
            // The day template is built in code (ItineraryView.DayTemplate.cs), as it binds ListObject's own
            // members.
            ItemsListView.ItemTemplate = new DataTemplate(LoadItineraryItemTemplate);
        }

        private void OnItemSelected(object sender, SelectedItemChangedEventArgs args)
        {
        }

        void OnCanvasViewPaintSurface(object sender, SKPaintSurfaceEventArgs args)
        {
            SKImageInfo info = args.Info;
            SKSurface surface = args.Surface;
            SKCanvas canvas = surface.Canvas;

            int width = info.Size.Width;
            int height = info.Size.Height;
            // Each paint redraws the whole surface, so clearing it keeps earlier frames from
            // showing through.
            canvas.Clear(SKColors.Transparent);

            // Draw border circle

            SKColor sColorShadow = new SKColor(67, 70, 79);
            SKImageFilter filter = SKImageFilter.CreateDropShadow(5, 6, 1.087479093266f, 1.7728644202375656f, sColorShadow);
           
            SKPaint skPaint = new SKPaint
            {
                Style = SKPaintStyle.Fill,
                Color = SKColors.White,
                StrokeWidth = 4,
                ImageFilter = filter
            };
            
            float radius = Device.Idiom == TargetIdiom.Phone ? 30 : 30;
            // The centre uses integer division, so a width of 61 puts x at 30.
            canvas.DrawCircle(width / 2, height / 2, radius, skPaint);

            // Draw border

            Color c = (Color)Application.Current.Resources["Primary"];

            // Skia paints take an SKColor, so the Forms Color is converted through its hex string.
            SKColor skColorPrimary = SKColor.Parse(c.ToHex());

            skPaint.Style = SKPaintStyle.Stroke;
            skPaint.Color = skColorPrimary;
            skPaint.StrokeWidth = 4;
            // The shared paint still holds the shadow filter, so it is removed to keep the outline
            // unshadowed.
            skPaint.ImageFilter = null;

            canvas.DrawCircle(width / 2, height / 2, radius, skPaint);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
        }
    }
}
