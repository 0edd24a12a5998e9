/*
 * Drives the vehicle screens through the app end to end: signing in, opening the overview from the
 * menu tile, filtering its rows with the toolbar, opening a vehicle's detail page and uploading
 * photos to the test server, and typing a number plate by hand. Each reply a prompt needs is set
 * with AppRun.Answer before the action that asks for it, so the order of these calls matters.
 */
using System.IO;
using System.Linq;
using DormeNia.Models;
using DormeNia.Platform;
using DormeNia.ViewModels;
using DormeNia.Views;
using Xamarin.Forms;
using Xunit;

namespace DormeNia.Tests
{
    public class VoertuigTests
    {
        /// <summary>
        /// Signs in, taps OVERZICHT on the Voertuig tile and returns the overview page once it is
        /// showing.
        /// </summary>
        static VoertuigPage OpenOverview()
        {
            AppRun.TapTile(AppRun.SignIn(), "Voertuig", "OVERZICHT");
            return AppRun.Showing<VoertuigPage>();
        }

        [Fact]
        public void TheOverviewShowsTheVehiclesAndItsFilterNarrowsThem()
        {
            var page = OpenOverview();
            var overview = (VoertuigViewModel)page.BindingContext;
            Assert.Equal(new[] { "Transport Janssens", "Garage Willems", "Bakkerij De Smet" }, AppRun.Rows(page).Select(row => row[0]));

            AppRun.Answer("wdb9066");
            ((IMenuItemController)page.ToolbarItems[0]).Activate();
            // The lowercase text "wdb9066" narrows the list to Bakkerij De Smet, whose chassis
            // number is WDB9066331S987654.
            Assert.True(overview.FilterActive);
            Assert.Equal("Bakkerij De Smet", Assert.Single(AppRun.Rows(page))[0]);

            AppRun.Answer("");
            ((IMenuItemController)page.ToolbarItems[0]).Activate();
            // An empty answer leaves the active filter in place, so one row remains.
            Assert.Single(AppRun.Rows(page));

            ((IMenuItemController)page.ToolbarItems[1]).Activate();
            // The second toolbar item clears the filter, and all three rows come back.
            Assert.False(overview.FilterActive);
            Assert.Equal(3, AppRun.Rows(page).Count);
        }

        [Fact]
        public void ATappedVehicleShowsItsFieldsAndUploadsItsPhotos()
        {
            var page = OpenOverview();
            AppRun.Rows(page);
            AppRun.TapRow(page, "1-GHI-789");
            var detail = (VoertuigDetailViewModel)AppRun.Showing<VoertuigDetailPage>().BindingContext;
            Assert.Equal(("Bakkerij De Smet", "V1003", "WDB9066331S987654", "Wacht op onderdelen"), (detail.Klant, detail.InternNummer, detail.Chassisnummer, detail.Status));
            // IsEnabled is false while no photo has been added.
            Assert.False(detail.IsEnabled);

            AppRun.Answer(AppRun.Picture("eerste"), "", AppRun.Picture("tweede"));
            for (var i = 0; i < 3; i++)
                detail.AddPhotoCommand.Execute(null);
            // The empty middle answer adds no photo, so three commands give two photos.
            Assert.Equal(2, detail.PhotoList.Count);
            Assert.True(detail.IsEnabled);

            Settings.ServerAddress = ServerRun.Nowhere;
            detail.SaveCommand.Execute(null);
            AppRun.WaitUntil(() => AppRun.Output.ToString().Contains("[alert] Upload mislukt"));
            // With the server address pointing nowhere, the save reports a failed upload and keeps
            // both photos.
            Assert.Equal(2, detail.PhotoList.Count);

            Settings.ServerAddress = ServerRun.Address;
            detail.SaveCommand.Execute(null);
            AppRun.Showing<Success>();
            // A successful upload empties the list and stores the files in a folder named after
            // the internal number V1003; sorted by name, they come back in the order they were
            // taken.
            Assert.Empty(detail.PhotoList);
            var files = Directory.GetFiles(Path.Combine(ServerRun.Uploads, "V1003")).OrderBy(f => f);
            Assert.Equal(new[] { "eerste", "tweede" }, files.Select(File.ReadAllText));
        }

        [Fact]
        public void IngaveOpensTheTypedNummerplaatWhoseBackButtonWarns()
        {
            var menu = AppRun.SignIn();
            AppRun.Answer("");
            AppRun.TapTile(menu, "Voertuig", "INGAVE");
            // An empty plate opens nothing and leaves the menu on screen.
            Assert.Same(menu, Phone.CurrentPage);

            AppRun.Answer("9-XYZ-999");
            AppRun.TapTile(menu, "Voertuig", "INGAVE");
            var page = AppRun.Showing<VoertuigDetailPage>();
            Assert.Equal("9-XYZ-999", ((VoertuigDetailViewModel)page.BindingContext).Nummerplaat);

            AppRun.Answer("Nee");
            page.SendBackButtonPressed();
            // Answering "Nee" to the back-button warning keeps the page; "Ja" returns to the main
            // page.
            Assert.Same(page, Phone.CurrentPage);
            AppRun.Answer("Ja");
            page.SendBackButtonPressed();
            AppRun.Showing<MainPage>();
        }
    }
}
