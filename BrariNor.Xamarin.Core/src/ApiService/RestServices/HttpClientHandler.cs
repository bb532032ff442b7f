/*
 * Wraps one HttpClient, created in the constructor with a 30-second timeout, and sends GET, JSON
 * POST, form POST and prepared requests through it, returning the HttpResponseMessage without
 * checking its status. Headers travel in two ways. CreateRequest attaches them to a single
 * message. FormatRequest replaces the client's DefaultRequestHeaders, which then go with every
 * later request, including the header-less PostAsync(string, HttpContent). After
 * DisposeHttpClient, the HttpClient property creates a new client on its next use.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace BrariNor.Xamarin.Core.ApiService.RestServices
{
    public class HttpClientHandler : IHttpClientHandler
    {
        #region [ Fields ]
        /// <summary>
        /// Starts null so that CreateHttpClient can tell whether a client already exists.
        /// </summary>
        private HttpClient _client = null;
        /// <summary>
        /// Milliseconds, so 30000 gives TimeSpan.FromMilliseconds of 30 seconds.
        /// </summary>
        private const int CLIENT_API_TIMEOUT = 30000;
        #endregion

        #region [ Properties ]
        private HttpClient HttpClient
        {
            get
            {
                // Recreates the client after DisposeHttpClient cleared the field; a client made
                // here keeps HttpClient's default timeout, because only CreateHttpClient applies
                // the 30-second value.
                if (_client == null)
                    _client = new HttpClient();

                return _client;
            }

            set
            {
                _client = value;
            }
        }
        #endregion

        #region [ Constructor ]
        public HttpClientHandler(HttpClient httpClient = null)
        {
            CreateHttpClient(httpClient);
        }
        #endregion

        #region [ Functions ]
        public void CreateHttpClient(HttpClient httpClient)
        {
            // Acts only while no client exists; the constructor fills _client, so a later call on
            // the same instance changes nothing unless DisposeHttpClient ran first.
            if (_client == null)
            {
                _client = httpClient == null ? new HttpClient() : httpClient;
                // Also applied to a caller-supplied client, overriding its timeout; HttpClient
                // accepts a new Timeout only before it sends its first request.
                _client.Timeout = TimeSpan.FromMilliseconds(CLIENT_API_TIMEOUT);
            }
        }

        public virtual async Task<HttpResponseMessage> GetAsync(string url, IDictionary<string, string> headers = null)
        {
            var response = await HttpClient.SendAsync(CreateRequest(HttpMethod.Get, url, null, headers));

            return response;

        }

        public virtual async Task<HttpResponseMessage> PostAsyncFormEncoded(List<KeyValuePair<string, string>> request, string url, IDictionary<string, string> headers = null)
        {
            var response = await HttpClient.SendAsync(CreateRequest(HttpMethod.Post, url, new FormUrlEncodedContent(request), headers));

            return response;
        }

        public virtual async Task<HttpResponseMessage> PostAsync<TRequest>(TRequest request, string url, IDictionary<string, string> headers = null)
        {
            HttpContent content = null;

            // A null request sends a POST with no body.
            if (request != null)
            {
                content = new StringContent(JsonConvert.SerializeObject(request), Encoding.UTF8, "application/json");
            }

            // new Uri(url) throws UriFormatException for a relative or malformed URL, so url must
            // be absolute; OriginalString then passes the text on unchanged.
            var response = await HttpClient.SendAsync(CreateRequest(HttpMethod.Post, new Uri(url).OriginalString, content, headers));

            return response;
        }

        public virtual async Task<HttpResponseMessage> PostAsync(string url, HttpContent content)
        {
            var response = await HttpClient.PostAsync(url, content);

            return response;
        }

        /// <summary>
        /// A request carrying the given headers on itself, not on the shared client.
        /// </summary>
        internal static HttpRequestMessage CreateRequest(HttpMethod method, string url, HttpContent content, IDictionary<string, string> headers)
        {
            var message = new HttpRequestMessage(method, url) { Content = content };
            if (headers != null)
            {
                foreach (var header in headers)
                {
                    // Headers.Add throws InvalidOperationException for a content header such as
                    // Content-Type, which must be set on the HttpContent instead.
                    message.Headers.Add(header.Key, header.Value);
                }
            }
            return message;
        }

        public virtual async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request)
        {
            var response = await HttpClient.SendAsync(request);

            return response;
        }

        public virtual void FormatRequest(IDictionary<string, string> headers)
        {
            // Clearing first stops headers from an earlier call from lingering; a null or empty
            // dictionary leaves the client with no default headers.
            HttpClient.DefaultRequestHeaders?.Clear();

            if (headers != null && headers.Count > 0)
            {
                foreach (var header in headers)
                {
                    HttpClient.DefaultRequestHeaders.Add(header.Key, header.Value);
                }
            }
        }

        public void DisposeHttpClient()
        {
            HttpClient.Dispose();
            // Setting the property to null clears _client, so the next access builds a fresh
            // client instead of touching the disposed one.
            HttpClient = null;
        }

        #endregion
    }
}
