using System.Collections.Generic;
using System.Configuration;
using System.Net.Http;
using System.Threading.Tasks;

namespace supervisionUI.Api
{
    /// <summary>
    /// Client of the sign-in backend at the ApiUrl setting.
    /// </summary>
    public class Api
    {
        public static Api Instance { get; } = new Api(ConfigurationManager.AppSettings["ApiUrl"]);

        private static readonly HttpClient client = new HttpClient();
        private readonly string apiUrl;

        /// <summary>
        /// Initializes a new instance of the <see cref="Api" /> class.
        /// </summary>
        /// <param name="apiUrl">The backend's base URL, ending in a slash.</param>
        public Api(string apiUrl)
        {
            this.apiUrl = apiUrl;
        }

        /// <summary>
        /// Signs in; throws when the backend does not answer with success.
        /// </summary>
        /// <param name="username">The email.</param>
        /// <param name="password">The password.</param>
        public async Task LoginAsync(string username, string password)
        {
            var form = new FormUrlEncodedContent(new Dictionary<string, string>
            {
                { "username", username },
                { "password", password }
            });
            using (var response = await client.PostAsync(apiUrl + "login", form))
            {
                response.EnsureSuccessStatusCode();
            }
        }
    }
}
