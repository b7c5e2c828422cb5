using Xamarin.Forms;

namespace Mobility.Tests
{
    /// <summary>The theme and the control stand-ins as the app loads them (the popup and expander pages are
    /// driven by the document and important-information tests).</summary>
    public class UiControlsTests
    {
        [Fact]
        public void ThemeBrandAndDeviceStylesLoadAndTheTripCardShowsItsImage()
        {
            using var app = new AppSession();
            var keys = new[] { "ItemsToHeightConverter", "EntryStyle", "TitleRegular", "LoginButtonStyle", "DarkYellowColor" };
            Assert.All(keys, key => Assert.True(app.Phone.OnMainThread(() => Application.Current.Resources.TryGetValue(key, out _)), key));

            // The trip card: a PancakeView holding a CachedImage and the title.
            var screen = app.LogInToTrips();
            Assert.Matches(@"- \[image: http://127\.0\.0\.1:\d+/images/trip-24501\.png\]\s+Paris & the Swiss Alps", screen);
        }
    }
}
