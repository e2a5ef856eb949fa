using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

using Telsavex.Core.Security;

namespace Telsavex.Core.API
{
    /// <summary>
    /// What AuthClient and ApiClient share: a client on the ApiURL setting, and reading an answer
    /// where 401 becomes UnauthorizedAccessException and any other failure throws.
    /// </summary>
    internal static class ApiHttp
    {
        public static HttpClient Create() =>
            new HttpClient { BaseAddress = new Uri(SecureSettings.Options.ApiURL.TrimEnd('/') + "/") };

        public static async Task<T> Read<T>(HttpResponseMessage response)
        {
            using (response)
            {
                if (response.StatusCode == HttpStatusCode.Unauthorized)
                    throw new UnauthorizedAccessException($"{response.RequestMessage?.RequestUri}: 401");
                response.EnsureSuccessStatusCode();
                return await response.Content.ReadFromJsonAsync<T>()
                    ?? throw new InvalidOperationException("빈 응답");
            }
        }
    }
}
