using System.Linq;
using DormeNia.Models;
using DormeNia.Platform;
using DormeNia.ViewModels;
using DormeNia.Views;
using Xamarin.Forms;
using Xunit;

namespace DormeNia.Tests
{
    public class LoginTests
    {
        static bool Shows(Page page, string text) => Phone.Descendants(page).OfType<Label>().Any(l => l.Text == text);

        [Fact]
        public void AWrongPasswordStaysOnTheLoginPage()
        {
            AppRun.Start();
            Settings.ServerAddress = ServerRun.Address;
            var login = (LoginViewModel)AppRun.Showing<LoginPage>().BindingContext;
            login.Username = "jan";
            Assert.False(login.IsLoginEnabled);

            login.Password = "fout";
            Assert.True(login.IsLoginEnabled);
            login.AuthenticateCommand.Execute(null);

            AppRun.WaitUntil(() => login.AreCredentialsInvalid && !login.IsLoading);
            Assert.IsType<LoginPage>(Phone.CurrentPage);
            Assert.True(string.IsNullOrEmpty(Settings.TokenStr));
        }

        [Fact]
        public void NoServerAddressIsSaidOnThePage()
        {
            AppRun.Start();
            var login = (LoginViewModel)AppRun.Showing<LoginPage>().BindingContext;
            login.Username = "jan";
            login.Password = "garage1";
            login.AuthenticateCommand.Execute(null);

            AppRun.WaitUntil(() => login.ErrorOccurred);
            Assert.Contains("geen server adres", login.Error);
            Assert.False(login.AreCredentialsInvalid);
        }

        [Fact]
        public void TheMenuShowsTheSectionsOfTheUsersLicences()
        {
            var menu = AppRun.SignIn();
            Assert.Equal("Jan Peeters", Settings.AuthorizedUser.Naam);
            Assert.True(Shows(menu, "Voertuig"));
            Assert.False(Shows(menu, "Werkfiche") || Shows(menu, "Schadedossier"));

            menu = AppRun.SignIn("baas", "beide");
            Assert.True(Shows(menu, "Werkfiche") && Shows(menu, "Schadedossier"));
        }

        [Fact]
        public void AStoredSessionGoesStraightToTheMenuWhileTheServerKnowsItsToken()
        {
            AppRun.SignIn();
            AppRun.Start(freshSettings: false);
            AppRun.Showing<MainPage>();

            Settings.TokenStr = "not-issued";
            AppRun.Start(freshSettings: false);
            var login = (LoginViewModel)AppRun.Showing<LoginPage>().BindingContext;
            AppRun.WaitUntil(() => !login.IsLoading && string.IsNullOrEmpty(Settings.TokenStr));
            Assert.Null(Settings.AuthorizedUser);
            Assert.IsType<LoginPage>(Phone.CurrentPage);
        }

        [Fact]
        public void SignOutAsksAndOnJaReturnsToTheLoginPageForGood()
        {
            var menu = AppRun.SignIn();
            AppRun.Answer("Nee");
            ((IMenuItemController)menu.ToolbarItems.Single(t => t.Text == "Logout")).Activate();
            Assert.Same(menu, Phone.CurrentPage);

            AppRun.Answer("Ja");
            ((IMenuItemController)menu.ToolbarItems.Single(t => t.Text == "Logout")).Activate();
            AppRun.Showing<LoginPage>();
            Assert.True(string.IsNullOrEmpty(Settings.TokenStr));

            AppRun.Start(freshSettings: false);
            AppRun.Showing<LoginPage>();
        }
    }
}
