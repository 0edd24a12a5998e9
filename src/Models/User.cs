/*
 * Kept in Settings as AuthorizedUser; MainViewModel shows its two Licentie flags, false without a
 * user.
 */
namespace DormeNia.Models
{
    public class User
    {
        public string Naam { get; set; }
        public bool LicentieGarage { get; set; }
        public bool LicentieCarosserie { get; set; }
    }
}
