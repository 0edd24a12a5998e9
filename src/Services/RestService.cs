/*
 * Every request goes through SendAsync on one shared HttpClient with a 20-second timeout.
 * SendAsync joins the path to the base address, adds the stored token as a Bearer header when
 * there is one, sends any body as JSON and parses the JSON reply into the asked type. Failures
 * come back as exceptions that the view models catch: no address gives InvalidOperationException,
 * 401 gives UnauthorizedAccessException, and any other non-success code gives
 * HttpRequestException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using DormeNia.Models;
using Newtonsoft.Json;

namespace DormeNia.Services
{
    /// <summary>
    /// The client of the firm's server, at the address kept in Settings (or the one given).
    /// </summary>
    public class RestService
    {
        /// <summary>
        /// Static, so every RestService instance shares one client and its connections, however
        /// many are created per call.
        /// </summary>
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(20) };

        readonly string address;

        public RestService(string address = null)
        {
            this.address = address ?? Settings.ServerAddress;
        }

        public Task PingAsync() => SendAsync<object>(HttpMethod.Get, "api/ping", null);

        public Task<LoginResult> LoginAsync(string username, string password) =>
            SendAsync<LoginResult>(HttpMethod.Post, "api/login", new { Username = username, Password = password });

        public Task<User> GetUserAsync() => SendAsync<User>(HttpMethod.Get, "api/user", null);

        public Task<List<T>> GetListAsync<T>(string path) => SendAsync<List<T>>(HttpMethod.Get, path, null);

        /// <summary>
        /// One JSON body holds the item under Input and each photo as a Base64 string under Fotos;
        /// the path api/werkfiches posts to api/werkfiches/fotos.
        /// </summary>
        public Task UploadPhotosAsync(string path, object input, IEnumerable<byte[]> photos) =>
            SendAsync<object>(HttpMethod.Post, path + "/fotos", new { Input = input, Fotos = photos.Select(Convert.ToBase64String).ToList() });

        async Task<T> SendAsync<T>(HttpMethod method, string path, object body)
        {
            if (string.IsNullOrWhiteSpace(address))
                throw new InvalidOperationException("Er is geen server adres ingesteld.");

            // Trimming and adding one trailing slash makes the base act as a folder: a base ending
            // in /app joined with api/ping gives /app/api/ping, while without the slash Uri would
            // replace app with api/ping.
            var request = new HttpRequestMessage(method, new Uri(new Uri(address.Trim().TrimEnd('/') + "/"), path));
            // The token is read from Settings on every request, so a token saved at login applies
            // to the next call; an empty token sends no header.
            if (!string.IsNullOrEmpty(Settings.TokenStr))
                request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", Settings.TokenStr);
            if (body != null)
                request.Content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");

            using (var response = await client.SendAsync(request).ConfigureAwait(false))
            {
                if (response.StatusCode == HttpStatusCode.Unauthorized)
                    throw new UnauthorizedAccessException("De server weigert de aanmelding.");
                if (!response.IsSuccessStatusCode)
                    throw new HttpRequestException($"De server antwoordt {(int)response.StatusCode} {response.ReasonPhrase}.");
                // PingAsync parses the reply as object, so any JSON reply counts as success.
                return JsonConvert.DeserializeObject<T>(await response.Content.ReadAsStringAsync().ConfigureAwait(false));
            }
        }
    }
}
