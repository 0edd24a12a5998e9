using DormeNia.Platform;
using DormeNia.Views;
using Xamarin.Forms;
using Xunit;

namespace DormeNia.Tests
{
    public class StartTests
    {
        [Fact]
        public void TheSplashPageGivesWayToTheLoginPageInANavigationPage()
        {
            AppRun.Start();

            AppRun.Showing<LoginPage>();
            Assert.IsType<NavigationPage>(Application.Current.MainPage);
            // Strip carriage returns so the expected "\n" separators match the output on every
            // platform.
            Assert.StartsWith("[page] SplashPage\n[page] Login\n", AppRun.Output.ToString().Replace("\r", ""));
        }
    }
}
