/*
 * Fields shared by the API response envelopes, mapped by Newtonsoft. Each one is nullable or a
 * reference, so a key that is missing stays null. Null values are skipped when the object is
 * serialized.
 */
using Newtonsoft.Json;

namespace BrariNor.Xamarin.Core.Model
{
    public abstract class BaseApiResponse
    {
        [JsonProperty("appStatus", NullValueHandling = NullValueHandling.Ignore)]
        public long? AppStatus { get; set; }

        [JsonProperty("count", NullValueHandling = NullValueHandling.Ignore)]
        public long? Count { get; set; }

        [JsonProperty("status", NullValueHandling = NullValueHandling.Ignore)]
        public long? Status { get; set; }

        [JsonProperty("type", NullValueHandling = NullValueHandling.Ignore)]
        public string Type { get; set; }
    }
}
