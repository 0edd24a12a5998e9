/*
 * Backs the menu: the two Licentie flags come from the stored user and are false when none is
 * stored. Each manual command prompts for one key, builds an input holding only that key and
 * pushes the matching detail page. A cancelled or blank prompt opens nothing.
 */
using System.Windows.Input;
using DormeNia.Models;
using DormeNia.Models.Input;
using DormeNia.Views;
using Xamarin.Forms;

namespace DormeNia.ViewModels
{
    public class MainViewModel : BaseViewModel
    {
        public MainViewModel() : this(null)
        {
        }

        public MainViewModel(INavigation navigation) : base(navigation)
        {
            // Only the trimmed Nummerplaat is set; the other fields of the input stay null on the
            // detail page.
            VoertuigManualCommand = new Command(async () =>
            {
                var nummerplaat = await Prompt("Voertuig", "Geef de nummerplaat in.");
                if (!string.IsNullOrWhiteSpace(nummerplaat))
                    await navigation.PushAsync(new VoertuigDetailPage(new VoertuigInput { Nummerplaat = nummerplaat.Trim() }, navigation));
            });
            WerkficheManualCommand = new Command(async () =>
            {
                var nummer = await Prompt("Werkfiche", "Geef het nummer van de werkfiche in.");
                if (string.IsNullOrWhiteSpace(nummer))
                    return;
                // The text is trimmed before parsing: " 42 " opens werkfiche 42, while "4a" shows
                // an alert that quotes the text as typed.
                if (int.TryParse(nummer.Trim(), out var value))
                    await navigation.PushAsync(new WerkficheDetailPage(new WerkficheInput { Nummer = value }, navigation));
                else
                    await Alert("Werkfiche", $"'{nummer}' is geen geldig nummer.");
            });
            SchadedossierManualCommand = new Command(async () =>
            {
                // A dossier typed in here keeps Nummer 0, which SchadedossierDetailViewModel takes
                // as the case that shows the Referentie alone.
                var referentie = await Prompt("Schadedossier", "Geef de referentie in.");
                if (!string.IsNullOrWhiteSpace(referentie))
                    await navigation.PushAsync(new SchadedossierDetailPage(new SchadedossierInput { Referentie = referentie.Trim() }, navigation));
            });
        }

        /// <summary>
        /// Read from Settings, and so from the file, on each get; nothing here announces a change.
        /// </summary>
        public bool LicentieGarage => Settings.AuthorizedUser?.LicentieGarage ?? false;

        public bool LicentieCarosserie => Settings.AuthorizedUser?.LicentieCarosserie ?? false;

        public ICommand VoertuigManualCommand { get; }

        public ICommand WerkficheManualCommand { get; }

        public ICommand SchadedossierManualCommand { get; }
    }
}
