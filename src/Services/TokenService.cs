/*
 * SaveToken writes the token to Settings; RemoveTokens empties the token and the stored user,
 * which LoginViewModel does when the server refuses a stored token.
 */
using DormeNia.Models;

namespace DormeNia.Services
{
    public static class TokenService
    {
        public static void SaveToken(string token) => Settings.TokenStr = token;

        public static void RemoveTokens()
        {
            Settings.AuthorizedUser = null;
            Settings.TokenStr = "";
        }
    }
}
