using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace Peldavik.Xamarin.Core.ApiService.RestServices
{
    /// <summary>
    /// Wrapper on top of the HTTP Client which is coming from the device.
    /// </summary>
    public interface IHttpClientHandler
    {
        /// <summary>
        /// Method used to create HTTP client
        /// <example>
        /// public void CreateHttpClient(HttpClient httpClient)
        /// {
        ///    client = new HttpClient();
        /// }
        /// </example <
        /// </summary>
        /// <param name="httpClient"></param>
        void CreateHttpClient(HttpClient httpClient);

        /// <summary>
        /// Method used to do Get request.
        /// </summary>
        /// <param name="url">http/https end point url</param>
        /// <param name="headers">Custom headers. (Could be used for most of the Authentication)</param>
        /// <returns>Returns HTTPResponse object</returns>
        Task<HttpResponseMessage> GetAsync(string url, IDictionary<string, string> headers = null);

        /// <summary>
        /// Method used to do Post request
        /// </summary>
        /// <param name="request">Custom data to be passed in OAUTH format as Post request. <see cref="KeyValuePair"/></param>
        /// <param name="url">http/https end point url</param>
        /// <param name="headers">Custom headers. (Could be used for most of the Authentication)</param>
        /// <returns>Returns HTTPResponse object</returns>
        Task<HttpResponseMessage> PostAsyncFormEncoded(List<KeyValuePair<string, string>> request, string url, IDictionary<string, string> headers = null);

        /// <summary>
        /// Method used to do Post request
        /// </summary>
        /// <typeparam name="TRequest"></typeparam>
        /// <param name="request">Serialized object will be posted in as Json</param>
        /// <param name="url">http/https end point url</param>
        /// <param name="headers">Custom headers. (Could be used for most of the Authentication)</param>
        /// <returns>Returns HTTPResponse object</returns>
        Task<HttpResponseMessage> PostAsync<TRequest>(TRequest request, string url, IDictionary<string, string> headers = null);

        /// <summary>
        /// Method used to do Post request
        /// </summary>
        /// <param name="url">http/https end point url</param>
        /// <param name="content">http contect which specified the data type</param>
        /// <returns>Returns HTTPResponse object</returns>
        Task<HttpResponseMessage> PostAsync(string url, HttpContent content);

        /// <summary>
        /// Method used to send the HTTP request as per the mentioned content type in the request object explicitely
        /// <see cref="System.Net.Http.HttpRequestMessage"/>
        /// </summary>
        /// <param name="request">Has all the required details for Generic request object</param>
        /// <returns>Returns HTTPResponse object</returns>
        Task<HttpResponseMessage> SendAsync(HttpRequestMessage request);

        /// <summary>
        /// Generic method implementated by the platform specific methods to provide the platform specific cross cutting implementation. i.e. e.g LOGGING
        /// </summary>
        /// <param name="headers">Custom headers which will added as global</param>
        void FormatRequest(IDictionary<string, string> headers);

        /// <summary>
        /// Method to dispose the HTTP client platform specific implementation
        /// </summary>
        void DisposeHttpClient();
    }
}
