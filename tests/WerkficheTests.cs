/*
 * Checks the work-order screens: the overview lists orders with the highest number first, a tapped
 * order shows its fields and uploads a photo to a folder named after its number, and manual entry
 * turns down text that is not a number. Replies to prompts are set with AppRun.Answer before the
 * tile tap that asks for them.
 */
using System.IO;
using System.Linq;
using DormeNia.Platform;
using DormeNia.ViewModels;
using DormeNia.Views;
using Xunit;

namespace DormeNia.Tests
{
    public class WerkficheTests
    {
        [Fact]
        public void TheOverviewShowsTheWorkOrdersAndATappedOneUploadsItsPhotos()
        {
            AppRun.TapTile(AppRun.SignIn("baas", "beide"), "Werkfiche", "OVERZICHT");
            var page = AppRun.Showing<WerkfichePage>();
            // Rows come in descending order of number, so 5014 is first.
            Assert.Equal(new[] { "5014", "5013", "5012" }, AppRun.Rows(page).Select(row => row[0]));

            AppRun.TapRow(page, "5013");
            var detail = (WerkficheDetailViewModel)AppRun.Showing<WerkficheDetailPage>().BindingContext;
            Assert.Equal(("Transport Janssens", "2-DEF-456", "Olie en filters"), (detail.Klant, detail.Nummerplaat, detail.Omschrijving));

            AppRun.AddPhotosAndUpload(detail, AppRun.Picture("olie"));
            // The single uploaded file sits in a folder named after order 5013 and holds the
            // picture's text.
            Assert.Equal("olie", File.ReadAllText(Directory.GetFiles(Path.Combine(ServerRun.Uploads, "5013")).Single()));
        }

        [Fact]
        public void IngaveOpensATypedNumberAndSaysWhenTheTextIsNone()
        {
            var menu = AppRun.SignIn("baas", "beide");
            AppRun.Answer("vijf");
            AppRun.TapTile(menu, "Werkfiche", "INGAVE");
            // Text that is not a number only raises an alert and keeps the menu, while "6020"
            // opens a detail page whose Nummer is 6020.
            Assert.Contains("[alert] Werkfiche: 'vijf' is geen geldig nummer.", AppRun.Output.ToString());
            Assert.Same(menu, Phone.CurrentPage);

            AppRun.Answer("6020");
            AppRun.TapTile(menu, "Werkfiche", "INGAVE");
            Assert.Equal(6020, ((WerkficheDetailViewModel)AppRun.Showing<WerkficheDetailPage>().BindingContext).Nummer);
        }
    }
}
