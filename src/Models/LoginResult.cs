/*
 * The reply of api/login: the bearer token and the user it belongs to.
 */
namespace DormeNia.Models
{
    public class LoginResult
    {
        public string Token { get; set; }
        public User User { get; set; }
    }
}
