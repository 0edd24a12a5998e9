/*
 * One row of the api/werkfiches list, or a typed Nummer alone, posted with photos to
 * api/werkfiches/fotos.
 */
namespace DormeNia.Models.Input
{
    public class WerkficheInput
    {
        public int Nummer { get; set; }
        public string Klant { get; set; }
        public string Nummerplaat { get; set; }
        public string Chassisnummer { get; set; }
        public string MerkModelType { get; set; }
        public string Omschrijving { get; set; }
    }
}
