using System;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

using Telsavex.Core.Security;

namespace Telsavex.Core.API
{
    /// <summary>
    /// Signs in and renews the tokens; each success stores the new tokens in SecureSettings.
    /// </summary>
    public class AuthClient : IDisposable
    {
        private record TokenResponse(string AccessToken, string RefreshToken, string MemberType);

        private readonly HttpClient _http = ApiHttp.Create();

        public Task Login(string userId, string password) =>
            Send("auth/login", new { userId, password });

        /// <summary>
        /// Trades the saved refresh token of userId for new tokens; the server drops the old one.
        /// </summary>
        public Task Refresh(string userId) =>
            Send("auth/refresh", new { userId, refreshToken = SecureSettings.Options.RefreshToken });

        private async Task Send(string path, object body)
        {
            var tokens = await ApiHttp.Read<TokenResponse>(await _http.PostAsJsonAsync(path, body));
            SecureSettings.Update(s =>
            {
                s.AccessToken = tokens.AccessToken;
                s.RefreshToken = tokens.RefreshToken;
                s.MemberType = tokens.MemberType;
            });
        }

        public void Dispose() => _http.Dispose();
    }
}
