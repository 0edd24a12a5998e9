/*
 * One row of the api/voertuigen list, or a typed Nummerplaat alone; the detail page posts it with
 * its photos to api/voertuigen/fotos.
 */
namespace DormeNia.Models.Input
{
    public class VoertuigInput
    {
        public string Klant { get; set; }
        public string InternNummer { get; set; }
        public string Nummerplaat { get; set; }
        public string Chassisnummer { get; set; }
        public string MerkModelType { get; set; }
        public string Status { get; set; }
        public string Omschrijving { get; set; }
    }
}
