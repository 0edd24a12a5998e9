using System.IO;
using System.Linq;
using DormeNia.ViewModels;
using DormeNia.Views;
using Xunit;

namespace DormeNia.Tests
{
    public class SchadedossierTests
    {
        [Fact]
        public void TheOverviewShowsTheNewestDossierFirstAndATappedOneShowsItsDetails()
        {
            AppRun.TapTile(AppRun.SignIn("baas", "beide"), "Schadedossier", "OVERZICHT");
            var page = AppRun.Showing<SchadedossierPage>();
            Assert.Equal(new[] { "303", "302", "301" }, AppRun.Rows(page).Select(row => row[0]));

            AppRun.TapRow(page, "302");
            var detail = (SchadedossierDetailViewModel)AppRun.Showing<SchadedossierDetailPage>().BindingContext;
            Assert.Equal(("Transport Janssens", "Zijspiegel afgebroken"), (detail.Klant, detail.Omschrijving));
            Assert.True(detail.RestVisible);
            Assert.False(detail.RefVisible);
        }

        [Fact]
        public void IngaveShowsTheTypedReferentieAloneAndUploadsItsPhotos()
        {
            var menu = AppRun.SignIn("baas", "beide");
            AppRun.Answer("PV-2026-77");
            AppRun.TapTile(menu, "Schadedossier", "INGAVE");
            var detail = (SchadedossierDetailViewModel)AppRun.Showing<SchadedossierDetailPage>().BindingContext;
            Assert.Equal("PV-2026-77", detail.Referentie);
            Assert.True(detail.RefVisible);
            Assert.False(detail.RestVisible);

            AppRun.AddPhotosAndUpload(detail, AppRun.Picture("bumper"));
            Assert.Equal("bumper", File.ReadAllText(Directory.GetFiles(Path.Combine(ServerRun.Uploads, "PV-2026-77")).Single()));
        }
    }
}
