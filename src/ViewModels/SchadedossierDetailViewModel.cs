using DormeNia.Models.Input;
using Xamarin.Forms;

namespace DormeNia.ViewModels
{
    public class SchadedossierDetailViewModel : PhotoViewModel<SchadedossierInput>
    {
        public SchadedossierDetailViewModel() : this(new SchadedossierInput(), null)
        {
        }

        public SchadedossierDetailViewModel(SchadedossierInput input, INavigation navigation) : base(input, navigation, "api/schadedossiers")
        {
        }

        public string Klant => Input.Klant;
        public int Nummer => Input.Nummer;
        public string Nummerplaat => Input.Nummerplaat;
        public string Chassisnummer => Input.Chassisnummer;
        public string Omschrijving => Input.Omschrijving;
        public string Referentie => Input.Referentie;

        /// <summary>A dossier from the list (it has a number) shows its details.</summary>
        public bool RestVisible => Input.Nummer != 0;

        /// <summary>A dossier typed in by hand holds only its Referentie and shows that alone.</summary>
        public bool RefVisible => !RestVisible;
    }
}
