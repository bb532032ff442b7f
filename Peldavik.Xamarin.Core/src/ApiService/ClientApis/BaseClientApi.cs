/*
 * Base for typed HTTP clients: subclasses call the protected helpers with a relative path, which
 * is appended to Constants.BASE_URL with no separator added. Responses come back as
 * Newtonsoft-deserialized JSON. Headers are attached to each request message rather than to the
 * client. No helper throws to its caller: failures are logged through PlatformCore.LogWriter and
 * turned into either a default value or a result object carrying the error, depending on the
 * helper and the result type.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;
using Peldavik.Xamarin.Core.ApiService.ClientApis.Paylods;
using Peldavik.Xamarin.Core.DependencyInjection;
using Peldavik.Xamarin.Core.Model;
using Newtonsoft.Json;

namespace Peldavik.Xamarin.Core.ApiService.ClientApis
{
    public class BaseClientApi
    {
        /// <summary>
        /// Shared by every BaseClientApi subclass; each new instance overwrites it, so instances
        /// built earlier also send through the latest client.
        /// </summary>
        protected static HttpClient httpClient;

        public BaseClientApi()
        {
            // Falls back to a new HttpClient when the container yields null.
            httpClient = IocHelper.Resolve<HttpClient>() ?? new HttpClient();
        }

        /// <summary>
        /// Deserializes the body of any response, 2xx or not; a blank or whitespace body leaves
        /// default(TResult), which is null for a class.
        /// </summary>
        protected async Task<TResult> PostAsyncFormEncoded<TResult>(List<KeyValuePair<string, string>> request,
            string url_end, IDictionary<string, string> headers = null)
        {
           var result = default(TResult);
            HttpResponseMessage httpResponseMessage = null;
            try
            {
                // Headers go on this request only, so calls on the shared client do not affect
                // each other.
                var requestMessage = new HttpRequestMessage(HttpMethod.Post, Constants.BASE_URL + url_end)
                {
                    Content = new FormUrlEncodedContent(request)
                };
                if (headers != null && headers.Count > 0)
                {
                    // HttpRequestHeaders.Add throws for content headers such as Content-Type, and
                    // that exception goes to the catch blocks below like any other failure.
                    foreach (var pair in headers)
                        requestMessage.Headers.Add(pair.Key, pair.Value);
                }

                httpResponseMessage = await httpClient.SendAsync(requestMessage);
                var resultString = await httpResponseMessage.Content.ReadAsStringAsync();
                if (!string.IsNullOrWhiteSpace(resultString))
                {
                    result = JsonConvert.DeserializeObject<TResult>(resultString);
                }
            }
            // A BaseResult gets its error for any failure, a time-out or an unreadable body too.
            catch (Exception httpEx) when (httpEx is HttpRequestException || typeof(TResult) == typeof(BaseResult))
            {
                PlatformCore.LogWriter?.WriteError(httpEx, functionalMethod: nameof(PostAsyncFormEncoded));

                // For BaseResult, a fresh instance is built and its Error is set by reflection.
                // For any other result type, an HttpRequestException just leaves default(TResult).
                if (typeof(TResult) == typeof(BaseResult))
                {
                    result = Activator.CreateInstance<TResult>();
                    PropertyInfo propertyInfo =
                        result.GetType().GetProperty(nameof(BaseResult.Error),
                            BindingFlags.Instance | BindingFlags.Public);
                    if (null != propertyInfo && propertyInfo.CanWrite)
                    {
                        // A response here means the failure came after sending, such as unreadable
                        // JSON, so its real status is kept; a 404 with an HTML body yields Error
                        // 404. With no response, as when the send itself throws,
                        // InternalServerError (500) is used.
                        if (httpResponseMessage != null)
                        {
                            propertyInfo.SetValue(result, new BaseError
                            {
                                HttpStatusCode = httpResponseMessage.StatusCode,
                                ErrorMessage = httpEx.Message
                            });
                        }
                        else
                        {
                            propertyInfo.SetValue(result, new BaseError
                            {
                                HttpStatusCode = System.Net.HttpStatusCode.InternalServerError,
                                ErrorMessage = httpEx.Message
                            });
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Reached only for failures other than HttpRequestException when TResult is not
                // BaseResult; the result stays default.
                PlatformCore.LogWriter?.WriteError(ex, functionalMethod: nameof(PostAsyncFormEncoded));
            }

            return result;
        }

        /// <summary>
        /// Posts TRequest as UTF-8 JSON and requires a 2xx status. Because TResult derives from
        /// BaseModel, every failure returns a new TResult with Success false and the exception
        /// message instead of throwing.
        /// </summary>
        protected async Task<TResult> PostAsync<TRequest, TResult>(TRequest request, string url_end, IDictionary<string, string> headers = null)
            where TResult : BaseModel
        {
            var result = default(TResult);
            HttpResponseMessage httpResponseMessage = null;
            try
            {
                var stringContent = new StringContent(JsonConvert.SerializeObject(request), System.Text.Encoding.UTF8,
                    "application/json");

                var requestMessage = new HttpRequestMessage(HttpMethod.Post, Constants.BASE_URL + url_end)
                {
                    Content = stringContent
                };
                if (headers != null && headers.Count > 0)
                {
                    foreach (var pair in headers)
                        requestMessage.Headers.Add(pair.Key, pair.Value);
                }

                httpResponseMessage = await httpClient.SendAsync(requestMessage);

                // Throws HttpRequestException for any non-2xx status, so a 401 reaches the first
                // catch and yields HttpStatusCode Unauthorized taken from the response.
                httpResponseMessage.EnsureSuccessStatusCode();

                var resultString = await httpResponseMessage.Content.ReadAsStringAsync();
                if (!string.IsNullOrWhiteSpace(resultString))
                {
                    result = JsonConvert.DeserializeObject<TResult>(resultString);
                }
            }
            catch (HttpRequestException httpEx)
            {
                PlatformCore.LogWriter?.WriteError(httpEx, true, functionalMethod: nameof(PostAsync));
                var resultPostStatus = Activator.CreateInstance<TResult>();
                resultPostStatus.Success = false;
                resultPostStatus.Message = httpEx.Message;
                resultPostStatus.HttpStatusCode = httpResponseMessage == null
                    ? System.Net.HttpStatusCode.OK
                    : httpResponseMessage.StatusCode;

                return resultPostStatus;
            }
            catch (Exception ex)
            {
                // Covers every other failure, such as a JSON body that does not fit TResult or a
                // timeout from HttpClient; the response status is kept when a response exists.
                PlatformCore.LogWriter?.WriteError(ex, functionalMethod: nameof(PostAsync));
                result = Activator.CreateInstance<TResult>();
                result.Success = false;
                result.Message = ex.Message;
                result.HttpStatusCode = httpResponseMessage == null
                    ? System.Net.HttpStatusCode.OK
                    : httpResponseMessage.StatusCode;

                // TResult is constrained to BaseModel, so this exact-type match against BaseResult
                // is never true.
                if (typeof(TResult) == typeof(BaseResult))
                {
                    result = Activator.CreateInstance<TResult>();
                    PropertyInfo propertyInfo =
                        result.GetType().GetProperty(nameof(BaseResult.Error),
                            BindingFlags.Instance | BindingFlags.Public);
                    if (null != propertyInfo && propertyInfo.CanWrite)
                    {
                        propertyInfo.SetValue(result, new BaseError
                        {
                            HttpStatusCode = System.Net.HttpStatusCode.InternalServerError,
                            ErrorMessage = ex.Message
                        });
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Sends a GET and deserializes only a 2xx body. Any failure, including a non-2xx status,
        /// is logged and yields default(TResult), which is null for class results.
        /// </summary>
        protected async Task<TResult> GetAsync<TResult>(string url_end, IDictionary<string, string> headers = null)
        {
            TResult result =  default(TResult);
            
            try
            {
                var requestMessage = new HttpRequestMessage(HttpMethod.Get, Constants.BASE_URL + url_end);

                if (headers != null && headers.Count > 0)
                {
                    foreach (var pair in headers)
                        requestMessage.Headers.Add(pair.Key, pair.Value);
                }

                var responseMessage = await httpClient.SendAsync(requestMessage);
                responseMessage.EnsureSuccessStatusCode();
                if (responseMessage.IsSuccessStatusCode)
                {
                    var resultString = await responseMessage.Content.ReadAsStringAsync();
                    if (resultString != null)
                        result = JsonConvert.DeserializeObject<TResult>(resultString);
                }
            }
            catch (HttpRequestException httpEx)
            {
                PlatformCore.LogWriter?.WriteError(httpEx, functionalMethod: nameof(GetAsync));
            }
            catch (Exception ex)
            {
                PlatformCore.LogWriter?.WriteError(ex, functionalMethod: nameof(GetAsync));
            }

            return result;
        }
    }
}
