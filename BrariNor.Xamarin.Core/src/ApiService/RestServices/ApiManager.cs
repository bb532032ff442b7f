/*
 * Posts JSON objects through the injected IHttpClientHandler after checking connectivity with
 * INetworkService, and deserializes the reply into the requested type. PostDataObjectAsync is the
 * only method that sends a request; every other IApiManager method here throws
 * NotSupportedException. Failures take three routes. An offline device gets default(TResult) and
 * no request is sent. An HttpRequestException goes to HandleHttpRequestException and also ends in
 * the default value. An ApiException or any other exception propagates to the caller.
 */
using BrariNor.Xamarin.Core.Helpers;
using BrariNor.Xamarin.Core.Model;
using BrariNor.Xamarin.Core.Network;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace BrariNor.Xamarin.Core.ApiService.RestServices
{
    public class ApiManager : IApiManager
    {
        #region [ Delegates ]
        public event EventHandler<ApiExceptionEventArgs> APIExceptionOccurred;
        #endregion
        #region [ Fields ]
        private readonly IHttpClientHandler _httpHandler;       
        private readonly INetworkService _networkService;
        #endregion

        #region [ Constructor ]
        public ApiManager(IHttpClientHandler httpHandler, INetworkService networkService)
        {
            _httpHandler = httpHandler;
            _networkService = networkService;
        }
        #endregion

        #region [ Functions ]

        public Task<TRequest> DeleteDataObjectFromAPI<TRequest>(string url)
        {
            throw new NotSupportedException();
        }

        public Task<TResult> GetAuthToken<TResult>(List<KeyValuePair<string, string>> loginData, string url) where TResult : BaseModel
        {
            throw new NotSupportedException();
        }

        public Task<TRequest> GetDataObjectFromAPI<TRequest>(string url)
        {
            throw new NotSupportedException();
        }

        public Task OnLogout()
        {
            throw new NotSupportedException();
        }

        public async Task<TResult> PostDataObjectAsync<TRequest, TResult>(TRequest objectToPost, string url, bool throwException = false, [System.Runtime.CompilerServices.CallerMemberName]string callerMethod = null)
        {
            TResult objectToReturn = default(TResult);
            var logProps = GetLogProps(url, callerMethod);
            HttpResponseMessage response = null;

            try
            {
                // Checked before anything is sent, so the caller cannot tell this offline default
                // from a reply that failed validation.
                if (!_networkService.IsConnected)
                    return objectToReturn;

                var content = new StringContent(JsonConvert.SerializeObject(objectToPost), System.Text.Encoding.UTF8, "application/json");

                // In HttpClientHandler this overload adds no per-call headers; only headers set
                // earlier on that handler through FormatRequest go along.
                response = await _httpHandler.PostAsync(url, content);


                var isSuccess = true;
                // With throwException false, a non-2xx status throws HttpRequestException here and
                // ends below in a default result; with true, the status is only recorded, so the
                // error body can be read and raised as ApiException.
                if (!throwException)
                {
                    response.EnsureSuccessStatusCode();
                }
                else
                {
                    isSuccess = response.IsSuccessStatusCode;
                }

                var responseString = await response.Content.ReadAsStringAsync();

                if (!isSuccess)
                {
                    // Example: with throwException true, a 400 reply with body {"error":"x"}
                    // throws an ApiException whose ErrorJson holds that text.
                    throw new ApiException() { ErrorJson = responseString };
                }

                // Deserializes only when ValidateJSON accepts the body; otherwise default(TResult)
                // comes back even for a 2xx reply.
                if (PlatformHelpers.ValidateJSON(responseString))
                    objectToReturn = JsonConvert.DeserializeObject<TResult>(responseString);
            }
            catch (ApiException)
            {
                // Caught first so that the caller receives it with ErrorJson intact.
                throw;
            }
            catch (HttpRequestException httpException)
            {
                // Also covers SendAsync failing before any response, while response is still null;
                // HandleHttpRequestException has an empty body, so the method then returns
                // default(TResult).
                HandleHttpRequestException(response, httpException, logProps);

            }
            catch (Exception)
            {
                // Everything else, such as a Json.NET error during deserialization or a cancelled
                // request, propagates unchanged.
                throw;
            }

            return objectToReturn;
        }

        public Task<TResult> PutDataObjectAsync<TRequest, TResult>(TRequest objectToPut, string url)
        {
            throw new NotSupportedException();
        }

        private void HandleHttpRequestException(HttpResponseMessage response, HttpRequestException ex, IDictionary<string, string> logProps = null)
        {
        }

        private void RaiseExceptionOccurred(string message, Exception ex = null, bool terminate = false, string errorCode = null)
        {
        }

        private IDictionary<string, string> GetLogProps(string url, string callerMethod)
        {
            return new Dictionary<string, string>();
        }

        #endregion
    }
}
