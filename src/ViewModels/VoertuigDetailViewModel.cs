/*
 * A voertuig's detail page: the input's fields are passed through read-only, and PhotoViewModel
 * uploads the photos with the input to api/voertuigen/fotos. The parameterless constructor gives
 * an empty input and no navigation.
 */
using DormeNia.Models.Input;
using Xamarin.Forms;

namespace DormeNia.ViewModels
{
    public class VoertuigDetailViewModel : PhotoViewModel<VoertuigInput>
    {
        public VoertuigDetailViewModel() : this(new VoertuigInput(), null)
        {
        }

        public VoertuigDetailViewModel(VoertuigInput input, INavigation navigation) : base(input, navigation, "api/voertuigen")
        {
        }

        public string Klant => Input.Klant;
        public string InternNummer => Input.InternNummer;
        public string Nummerplaat => Input.Nummerplaat;
        public string Chassisnummer => Input.Chassisnummer;
        public string Status => Input.Status;
        public string Omschrijving => Input.Omschrijving;
    }
}
