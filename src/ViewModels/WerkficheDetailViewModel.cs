/*
 * A werkfiche's detail page: the input's fields are passed through read-only, and PhotoViewModel
 * uploads the photos with the input to api/werkfiches/fotos. A werkfiche typed in by hand has only
 * Nummer set.
 */
using DormeNia.Models.Input;
using Xamarin.Forms;

namespace DormeNia.ViewModels
{
    public class WerkficheDetailViewModel : PhotoViewModel<WerkficheInput>
    {
        public WerkficheDetailViewModel() : this(new WerkficheInput(), null)
        {
        }

        public WerkficheDetailViewModel(WerkficheInput input, INavigation navigation) : base(input, navigation, "api/werkfiches")
        {
        }

        public string Klant => Input.Klant;
        public int Nummer => Input.Nummer;
        public string Nummerplaat => Input.Nummerplaat;
        public string Chassisnummer => Input.Chassisnummer;
        public string Omschrijving => Input.Omschrijving;
    }
}
