/*
 * Typed GET calls to the service's API. Each method builds a path relative to the HttpClient's
 * ApiURL base, and Get passes the response to ApiHttp.Read, which turns a 401 into
 * UnauthorizedAccessException, throws on any other failure status and parses the JSON body into T.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

using Telsavex.Core.Security;
using Telsavex.Core.Services;

namespace Telsavex.Core.API
{
    /// <summary>
    /// The service's data calls, sent with the access token saved at sign-in.
    /// </summary>
    public class ApiClient : IDisposable
    {
        private readonly HttpClient _http = ApiHttp.Create();

        public ApiClient()
        {
            // The access token is copied into the header once, here; a later change to
            // SecureSettings.Options.AccessToken, from a sign-in or a renewal, does not reach a
            // client that already exists.
            _http.DefaultRequestHeaders.Authorization =
                new AuthenticationHeaderValue("Bearer", SecureSettings.Options.AccessToken);
        }

        public Task<List<ServiceItemModel>> GetServices(int page, int size) =>
            Get<List<ServiceItemModel>>($"services?page={page}&size={size}");

        public Task<ServiceItemModel> GetService(string subId) =>
            Get<ServiceItemModel>($"services/{Uri.EscapeDataString(subId)}");

        public Task<List<NoticeItemModel>> GetNotices(int page, int size) =>
            Get<List<NoticeItemModel>>($"notices?page={page}&size={size}");

        private async Task<T> Get<T>(string path) => await ApiHttp.Read<T>(await _http.GetAsync(path));

        public void Dispose() => _http.Dispose();
    }
}
