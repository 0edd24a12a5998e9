using DormeNia.Models;
using DormeNia.Platform;
using DormeNia.ViewModels;
using DormeNia.Views;
using Xamarin.Forms;
using Xunit;

namespace DormeNia.Tests
{
    public class SettingsTests
    {
        static SettingsViewModel OpenSettings()
        {
            AppRun.Start();
            var login = AppRun.Showing<LoginPage>();
            ((IMenuItemController)login.ToolbarItems[0]).Activate();
            return (SettingsViewModel)AppRun.Showing<SettingsPage>().BindingContext;
        }

        [Fact]
        public void SaveStoresTheAddressAndGoesBackButNotAnEmptyOne()
        {
            var settings = OpenSettings();
            Assert.Null(settings.CurrentIp);

            settings.SaveCommand.Execute(null);
            Assert.Contains("[alert] Save:", AppRun.Output.ToString());
            Assert.Null(Settings.ServerAddress);

            settings.Ip = ServerRun.Address;
            settings.SaveCommand.Execute(null);
            AppRun.Showing<LoginPage>();
            Assert.Equal(ServerRun.Address, settings.CurrentIp);
            Assert.Equal(ServerRun.Address, new SettingsViewModel().CurrentIp);
        }

        [Fact]
        public void TestConnectieSaysWhetherTheServerAnswers()
        {
            var settings = OpenSettings();

            settings.Ip = ServerRun.Address;
            settings.TestCommand.Execute(null);
            AppRun.WaitUntil(() => AppRun.Output.ToString().Contains("is gelukt"));

            settings.Ip = ServerRun.Nowhere;
            settings.TestCommand.Execute(null);
            AppRun.WaitUntil(() => AppRun.Output.ToString().Contains("is mislukt: Connection refused"));
            Assert.True(settings.IsEnabled);
            Assert.Null(Settings.ServerAddress);
        }
    }
}
