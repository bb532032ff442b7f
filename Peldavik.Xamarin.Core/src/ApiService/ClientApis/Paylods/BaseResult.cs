/*
 * Result shape whose status and message come from JSON, plus an Error that only client code fills.
 */
using System.Net;
using Newtonsoft.Json;

namespace Peldavik.Xamarin.Core.ApiService.ClientApis.Paylods
{
    public class BaseResult
    {
        [JsonProperty(propertyName: "status")]
        public bool Status { get; set; }

        [JsonProperty(propertyName: "message")]
        public string Message { get; set; }

        /// <summary>
        /// JsonIgnore keeps Error out of serialization; BaseClientApi.PostAsyncFormEncoded sets it
        /// by reflection when a request fails.
        /// </summary>
        [JsonIgnore] public BaseError Error { get; set; }
    }

    public class BaseError
    {
        public HttpStatusCode HttpStatusCode { get; set; }

        public string ErrorMessage { get; set; }
    }
}
