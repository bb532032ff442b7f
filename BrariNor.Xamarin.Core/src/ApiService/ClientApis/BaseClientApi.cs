/*
 * Sends form-encoded and JSON requests to paths under Constants.BASE_URL through one static
 * HttpClient and turns the replies into typed results. Each helper builds its message with
 * HttpClientHandler.CreateRequest, sends it, reads the body as text and deserializes it with
 * Json.NET. PostAsync and GetAsync require a BaseModel result and report failures as a result with
 * Success false, built by FailedResult, instead of throwing. PostAsyncFormEncoded reports failures
 * through a BaseResult's Error or returns the default value. Subclasses such as CpsTimeApi,
 * LangApi and RegistrationAPI pass only the path that follows the base URL.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using BrariNor.Xamarin.Core.ApiService.ClientApis.Paylods;
using BrariNor.Xamarin.Core.DependencyInjection;
using BrariNor.Xamarin.Core.Helpers;
using BrariNor.Xamarin.Core.Model;
using Newtonsoft.Json;
using System.Reflection;
using System.Net;
using ILogWriter = BrariNor.Xamarin.Core.Helpers.ILogWriter;

namespace BrariNor.Xamarin.Core.ApiService.ClientApis
{
    public class BaseClientApi
    {
        #region + Fields +

        /// <summary>
        /// Shared by every instance and subclass, so the instance constructed last decides which
        /// client all of them send through.
        /// </summary>
        protected static HttpClient httpClient;

        #endregion

        #region + Constructor +

        public BaseClientApi()
        {
            // Takes the HttpClient registered with IocHelper, or a new one when none resolves;
            // because the field is static, constructing any client API replaces it for the others.
            httpClient = IocHelper.Resolve<HttpClient>() ?? new HttpClient();
        }

        #endregion

        /// <summary>
        /// Post Async Form Encoded
        /// </summary>
        /// <typeparam name="TResult"></typeparam>
        /// <param name="request"></param>
        /// <param name="url_end"></param>
        /// <param name="headers"></param>
        /// <returns></returns>
        protected async Task<TResult> PostAsyncFormEncoded<TResult>(List<KeyValuePair<string, string>> request, string url_end, IDictionary<string, string> headers = null)
        {
            // TResult has no constraint here, so when nothing below assigns a value the caller
            // gets default(TResult), which is null for reference types.
            TResult result = default(TResult);
            HttpResponseMessage response = null;
            try
            {
                // Headers are set on this request message only, so calls on the shared client do
                // not share them.
                var requestMessage = RestServices.HttpClientHandler.CreateRequest(HttpMethod.Post, Constants.BASE_URL + url_end, new FormUrlEncodedContent(request), headers);

                // No EnsureSuccessStatusCode call follows, so an error status does not throw by
                // itself: the body of a 404 reply is still read and deserialized as TResult.
                response = await httpClient.SendAsync(requestMessage);
                var responseString = await response.Content.ReadAsStringAsync();

                if (!string.IsNullOrWhiteSpace(responseString))
                    result = JsonConvert.DeserializeObject<TResult>(responseString);

            }
            // A BaseResult gets its error for any failure, a time-out or an unreadable body too.
            catch (Exception httpEx) when (httpEx is HttpRequestException || typeof(TResult) == typeof(BaseResult))
            {
                PlatformCore.LogWriter?.WriteError(httpEx, false, null, "PostAsyncFormEncoded");

                // Exact type match: a class derived from BaseResult fails this test and ends with
                // the default value.
                if (typeof(TResult) == typeof(BaseResult))
                {
                    // BaseResult has a public parameterless constructor, so this builds an empty
                    // result whose Status is false and Message null before Error is set.
                    var returnVal = Activator.CreateInstance<TResult>();

                    Type type = returnVal.GetType();
                    PropertyInfo propertyInfo = type.GetProperty("Error");

                    if (propertyInfo != null && propertyInfo.CanWrite)
                    {
                        // response is set only after SendAsync returns, so a failure while reading
                        // or deserializing keeps the server's status; for example, a 200 reply
                        // with unparsable JSON gives Error 200 and the parse message.
                        if (response != null)
                        {
                            var _error = new BaseError()
                            {
                                HttpStatusCode = response.StatusCode,
                                ErrorMessage = httpEx.Message
                            };
                            propertyInfo.SetValue(returnVal, _error);
                        }
                        else
                        {
                            // SendAsync itself failed, so no status exists and InternalServerError
                            // (500) is reported.
                            var _error = new BaseError()
                            {
                                HttpStatusCode = HttpStatusCode.InternalServerError,
                                ErrorMessage = httpEx.Message
                            };
                            propertyInfo.SetValue(returnVal, _error);
                        }
                    }

                    result = returnVal;
                }
            }
            catch (Exception ex)
            {
                // Reached for any failure other than HttpRequestException when TResult is not
                // BaseResult; the error is logged and the default value returned.
                PlatformCore.LogWriter?.WriteError(ex, false, null, "PostAsyncFormEncoded");
            }

            return result;
        }

        /// <summary>
        /// Post Async
        /// </summary>
        /// <typeparam name="TRequest"></typeparam>
        /// <typeparam name="TResult"></typeparam>
        /// <param name="request"></param>
        /// <param name="url_end"></param>
        /// <param name="headers"></param>
        /// <returns></returns>
        protected async Task<TResult> PostAsync<TRequest, TResult> (TRequest request, string url_end, IDictionary<string, string> headers = null) where TResult : BaseModel
        {
            TResult result = default(TResult);
            HttpResponseMessage response = null;
            try
            {
                var content = new StringContent(JsonConvert.SerializeObject(request), Encoding.UTF8, "application/json");

                string url = Constants.BASE_URL + url_end;
                var requestMessage = RestServices.HttpClientHandler.CreateRequest(HttpMethod.Post, url, content, headers);

                response = await httpClient.SendAsync(requestMessage);

                // Any status outside 200–299 throws HttpRequestException here, so the body of an
                // error reply is never deserialized.
                response.EnsureSuccessStatusCode();

                var responseString = await response.Content.ReadAsStringAsync();

                // An empty or whitespace 2xx body, such as a 204 reply, returns null rather than a
                // failed result.
                if (!string.IsNullOrWhiteSpace(responseString))
                    result = JsonConvert.DeserializeObject<TResult>(responseString);
            }
            catch (HttpRequestException httpEx)
            {
                PlatformCore.LogWriter?.WriteError(httpEx, true, null, "PostAsync");
                // Reports the response's status when one arrived, e.g. 404 NotFound from
                // EnsureSuccessStatusCode; when SendAsync threw before any response, OK is
                // reported alongside Success false.
                return FailedResult<TResult>(httpEx.Message, response != null ? response.StatusCode : HttpStatusCode.OK);
            }
            catch (Exception ex)
            {
                PlatformCore.LogWriter?.WriteError(ex, false, null, "PostAsync");

                // For exceptions other than HttpRequestException, only an exact BaseResult gets an
                // Error filled in. Other types get Success false and the exception message.
                if (typeof(TResult) == typeof(BaseResult))
                {
                    var returnVal = Activator.CreateInstance<TResult>();

                    Type type = returnVal.GetType();
                    PropertyInfo propertyInfo = type.GetProperty("Error");
                    if (propertyInfo != null && propertyInfo.CanWrite)
                    {
                        var _error = new BaseError()
                        {
                            HttpStatusCode = HttpStatusCode.InternalServerError,
                            ErrorMessage = ex.Message
                        };
                        propertyInfo.SetValue(returnVal, _error);
                    }
                    result = returnVal;
                }
                else
                {
                    // Other failures, such as a JSON parse error on a 200 reply, are reported as
                    // InternalServerError whatever the response status was.
                    result = FailedResult<TResult>(ex.Message, HttpStatusCode.InternalServerError);
                }
            }

            return result;
        }

        /// <summary>
        /// Get Async
        /// </summary>
        /// <typeparam name="TResult"></typeparam>
        /// <param name="url_end"></param>
        /// <param name="headers"></param>
        /// <returns></returns>
        protected async Task<TResult> GetAsync<TResult>(string url_end, IDictionary<string, string> headers = null) where TResult : BaseModel
        {
            TResult result = default(TResult);
            HttpResponseMessage response = null;
            try
            {
                var requestMessage = RestServices.HttpClientHandler.CreateRequest(HttpMethod.Get, Constants.BASE_URL + url_end, null, headers);

                response = await httpClient.SendAsync(requestMessage);

                // Throws HttpRequestException for any status outside 200–299, which is handled
                // below with that status code.
                response.EnsureSuccessStatusCode();

                if (response.IsSuccessStatusCode)
                {
                    var responseString = await response.Content.ReadAsStringAsync();
                    // Unlike PostAsync, an empty or whitespace body is not skipped and goes to
                    // DeserializeObject.
                    if (responseString != null)
                        result = JsonConvert.DeserializeObject<TResult>(responseString);
                }

            }
            catch (HttpRequestException httpEx)
            {
                PlatformCore.LogWriter?.WriteError(httpEx, false, null, "GetAsync");
                // As in PostAsync, OK is reported when no response arrived, and the response's
                // status otherwise.
                return FailedResult<TResult>(httpEx.Message, response == null ? HttpStatusCode.OK : response.StatusCode);
            }
            catch (Exception ex)
            {
                // Other failures are logged and returned with Success false and the message.
                PlatformCore.LogWriter?.WriteError(ex, false, null, "GetAsync");
                // A failure after a response keeps that response's status, so malformed JSON in a
                // 200 reply returns Success false with OK; a failure before any response gives
                // InternalServerError.
                return FailedResult<TResult>(ex.Message, response == null ? HttpStatusCode.InternalServerError : response.StatusCode);
            }

            return result;
        }

        /// <summary>
        /// The result callers get for a failed request: Success false, the message and the status
        /// code.
        /// </summary>
        static TResult FailedResult<TResult>(string message, HttpStatusCode statusCode) where TResult : BaseModel
        {
            // TResult needs a public parameterless constructor; without one, Activator throws
            // MissingMethodException from inside the catch block and the caller receives that
            // exception instead.
            var result = Activator.CreateInstance<TResult>();
            result.Success = false;
            result.Message = message;
            result.HttpStatusCode = statusCode;
            return result;
        }
    }
}
