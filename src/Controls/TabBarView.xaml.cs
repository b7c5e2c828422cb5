/*
 * Draws a tab bar whose background is a filled path with curved top corners, coloured with the
 * app's "Primary" resource. Each size change rebuilds that geometry from the current Width and
 * Height, raises a change notification for it and resizes the tabs grid to sit below the curved
 * band. HideTabBarAsync and ShowTabBarAsync slide the main grid out of view and back, sharing a
 * flag so a repeated call does not replay its animation.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AppCenter.Crashes;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Shapes;

namespace Mobility.Controls
{
    public partial class TabBarView : ContentView
    {
        /// <summary>
        /// Fixed radius used by both corner curves and the tabs grid height.
        /// </summary>
        double backgroundCornerRadius => 60;
        public PathGeometry BackgroundPathGeometry { get; set; }
        bool isTabBarShown = true;
        public TabBarView()
        {
            try
            {
                InitializeComponent();


                this.SizeChanged += TabBarViewSizeChanged;
            }
            catch (Exception ex)
            {
                // If InitializeComponent throws, the error goes to App Center and SizeChanged is
                // never hooked, so no background path is built.
                Crashes.TrackError(ex);
            }

        }

        private void TabBarViewSizeChanged(object sender, EventArgs e)
        {
            backgroundPath.Fill = new SolidColorBrush((Color)Application.Current.Resources["Primary"]);

            BackgroundPathGeometry = CreatePath();
            // The property has no notifying setter, so bindings see the new geometry only through
            // this call.
            OnPropertyChanged(nameof(BackgroundPathGeometry));



            // For example, a height of 160 gives the tabs 100, leaving the top 60 to the curves.
            tabsGrid.HeightRequest = this.Height - backgroundCornerRadius;

        }

        /// <summary>
        /// Traces (0,0), curves through control point (0,60) to (60,60), runs along y=60 to
        /// (Width-60,60), curves up to (Width,0), then runs down the right edge and along the
        /// bottom.
        /// </summary>
        PathGeometry CreatePath()
        {
            var pathGeometry = new PathGeometry();
            var figures = new PathFigureCollection();

            var myPathFigure = new PathFigure();
            myPathFigure.StartPoint = new Point(0, 0);

            var mySegmentCollection = new PathSegmentCollection();

            var quadraticBezierSegment = new QuadraticBezierSegment
            {
                Point1 = new Point(0, backgroundCornerRadius),
                Point2 = new Point(backgroundCornerRadius, backgroundCornerRadius),
            };

            var topLine = new LineSegment { Point = new Point(Width - backgroundCornerRadius, backgroundCornerRadius) };


            var quadraticBezierSegmentRight = new QuadraticBezierSegment()
            {
                Point1 = new Point(Width, backgroundCornerRadius),
                Point2 = new Point(Width, 0),
            };

            var rightLine = new LineSegment() { Point = new Point(Width, Height) };

            var bottomLine = new LineSegment { Point = new Point(0, Height) };

            mySegmentCollection.Add(quadraticBezierSegment);
            mySegmentCollection.Add(topLine);
            mySegmentCollection.Add(quadraticBezierSegmentRight);
            mySegmentCollection.Add(rightLine);
            mySegmentCollection.Add(bottomLine);

            myPathFigure.Segments = mySegmentCollection;
            // Closing adds the left edge from (0,Height) back to the start point.
            myPathFigure.IsClosed = true;
            myPathFigure.IsFilled = true;


            figures.Add(myPathFigure);

            pathGeometry.Figures = figures;


            return pathGeometry;
        }

        public async Task HideTabBarAsync()
        {
            if (isTabBarShown)
                await mainGrid.TranslateTo(0, Height, 250);

            isTabBarShown = false;
        }

        public async Task ShowTabBarAsync()
        {
            if (!isTabBarShown)
                await mainGrid.TranslateTo(0, 0, 400);

            isTabBarShown = true;
        }

        void ConfirmTapped(object sender, System.EventArgs e)
        {

        }

        void ProposalTapped(object sender, System.EventArgs e)
        {

        }

        void PastTapped(object sender, System.EventArgs e)
        {

        }
    }
}
