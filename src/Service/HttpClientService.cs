/*
 * Sends GET and POST calls through a caller-supplied HttpClient, stamping each message with a
 * Session-ID header built from SessionId, and wraps the outcome in an IResponseDTO holding the
 * status code, a fixed message and the deserialized body. Post first serializes request.Body to
 * JSON using request.ContentType. A failed status leaves Result null. SessionId may be reassigned
 * between calls, since each request reads it when it is built.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using DorsaRio.DTO.Base;
using DorsaRio.Service.Abstract;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace DorsaRio.Service
{
    /// <summary>
    /// T is the request body type and R the type the response JSON is deserialized into; both must
    /// be classes with parameterless constructors.
    /// </summary>
    public class HttpClientService<T, R> : IHttpClientService<T, R>, IDisposable
        where T : class, new()
        where R : class, new()
    {
        private readonly HttpClient _httpClient;

        /// <summary>
        /// The cancellation token.
        /// </summary>
        private readonly CancellationToken _cancellationToken;

        public HttpClientService(HttpClient client, string sessionId = null)
        {
            // Rejecting null here means Get and Post never need to check the client.
            _httpClient = client ?? throw new ArgumentNullException(nameof(client));

            _cancellationToken = new CancellationTokenSource().Token;

            SessionId = sessionId;
        }

        public string SessionId { get; set; }
        
        public async Task<IResponseDTO<R>> Get(IRequestDTO<T> request)
        {
            using (var req = new HttpRequestMessage(HttpMethod.Get, request.CombinedEndpoint))
            {
                // Set on the message rather than on DefaultRequestHeaders, so the shared client is
                // left unchanged and each call uses the current SessionId.
                req.Headers.Add("Session-ID", $"urn:uuid:{SessionId}");

                using (var resp = await _httpClient.SendAsync(req, _cancellationToken))
                {
                    var respString = await resp.Content.ReadAsStringAsync().ConfigureAwait(false);

                    // Only a success status is parsed; for example a 401 reply returns StatusCode
                    // Unauthorized with a null Result.
                    var respModel = resp.IsSuccessStatusCode ? JsonConvert.DeserializeObject<R>(respString) : default;

                    return new IResponseDTO<R>
                    {
                        Message = resp.IsSuccessStatusCode ? "IR REQEST PROCESSED SUCCESSFULLY" : "IR REQEST NOT PROCESSED",
                        StatusCode = resp.StatusCode,
                        Result = respModel
                    };
                }
            }
        }

        public async Task<IResponseDTO<R>> Post(IRequestDTO<T> request)
        {
            // DefaultContractResolver writes Body's property names exactly as declared, with no
            // camel-casing.
            using(var content = new StringContent(JsonConvert.SerializeObject(request.Body, new JsonSerializerSettings()
            {
                ContractResolver = new DefaultContractResolver()
            }), Encoding.UTF8, request.ContentType))
            using (var req = new HttpRequestMessage(HttpMethod.Post, request.CombinedEndpoint)
            {
                Content = content
            })
            {
                req.Headers.Add("Session-ID", $"urn:uuid:{SessionId}");

                using (var resp = await _httpClient.SendAsync(req, _cancellationToken).ConfigureAwait(false))
                {
                    // Post handles the reply the same way as Get: the body is always read, but
                    // parsed into R only on success.
                    var respString = await resp.Content.ReadAsStringAsync();

                    var respModel = resp.IsSuccessStatusCode ? JsonConvert.DeserializeObject<R>(respString) : default;

                    return new IResponseDTO<R>
                    {
                        Message = resp.IsSuccessStatusCode ? "IR REQEST PROCESSED SUCCESSFULLY" : "IR REQEST NOT PROCESSED",
                        StatusCode = resp.StatusCode,
                        Result = respModel
                    };
                }
            }
        }

        /// <summary>
        /// Nothing is released: the HttpClient comes from the caller, who keeps ownership of it.
        /// </summary>
        public void Dispose()
        {
        }

        private HttpClient GenerateHttpClient(ClientConfigDTO clientConfigSettings, string sessionId)
        {
            var cookies = new CookieContainer();

            var handler = new HttpClientHandler
            {
                CookieContainer = cookies
            };

            if (!string.IsNullOrEmpty(sessionId))
            {
                cookies.Add(clientConfigSettings.Address, new Cookie("IR_LIVE_REVIEW_CLIENT_GUID", sessionId));
            }

            return new HttpClient(handler)
            {
                BaseAddress = clientConfigSettings.Address,
                Timeout = TimeSpan.FromSeconds(clientConfigSettings.Timeout)
            };
        }

        private void AddHeaders(Dictionary<string, object> keyValues)
        {
            if (keyValues is null)
            {
                return;
            }

            foreach (var keyValue in keyValues)
            {
                _httpClient?.DefaultRequestHeaders.Add(keyValue.Key, keyValue.Value.ToString());
            }
        }
    }
}
