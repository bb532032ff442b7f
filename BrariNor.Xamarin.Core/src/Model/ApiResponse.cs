/*
 * Response envelope holding a single "data" value of type T plus the shared status fields.
 */
using Newtonsoft.Json;

namespace BrariNor.Xamarin.Core.Model
{
    public class ApiResponse<T> : BaseApiResponse
    {
        [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
        public T Data { get; set; }
    }
}
