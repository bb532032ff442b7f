/*
 * Sending side of the REST layer: one client, requests by GET, JSON or form POST or a prepared
 * message, and headers set either per call or, through FormatRequest, for every later request.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace BrariNor.Xamarin.Core.ApiService.RestServices
{
    public interface IHttpClientHandler
    {
        void CreateHttpClient(HttpClient httpClient);
        Task<HttpResponseMessage> GetAsync(string url, IDictionary<string, string> headers = null);
        Task<HttpResponseMessage> PostAsyncFormEncoded(List<KeyValuePair<string, string>> request, string url, IDictionary<string, string> headers = null);
        Task<HttpResponseMessage> PostAsync<TRequest>(TRequest request, string url, IDictionary<string, string> headers = null);
        Task<HttpResponseMessage> PostAsync(string url, HttpContent content);
        Task<HttpResponseMessage> SendAsync(HttpRequestMessage request);
        void FormatRequest(IDictionary<string, string> headers);
        void DisposeHttpClient();

    }
}
