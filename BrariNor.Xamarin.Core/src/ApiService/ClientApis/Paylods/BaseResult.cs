/*
 * Response shape with JSON status and message; Error is ignored by Json.NET and is filled in by
 * BaseClientApi on failure.
 */
using Newtonsoft.Json;

namespace BrariNor.Xamarin.Core.ApiService.ClientApis.Paylods
{
    public class BaseResult
    {
        [JsonProperty("status")]
        public bool Status { get; set; }
        [JsonProperty("message")]
        public string Message { get; set; }

        [JsonIgnore]
        public BaseError Error { get; set; }
    }
}
