namespace Mobility.Tests
{
    public class LoginTests
    {
        [Fact]
        public void LogInShowsTheWelcomeScreenWithTheTravellersName()
        {
            using var app = new AppSession();
            Assert.Contains("Booking number", app.Start);
            app.Run("type Booking number = 100200", "type Last name = Smith");
            var screen = app.Run("tap Login");
            Assert.Contains("Welcome John", screen);
            Assert.Contains("Account 500101", screen);
        }
    }
}
