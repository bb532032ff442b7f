/*
 * Registration request body. The JSON keys code, locale and productCode differ from the property
 * names, and ProductVersion is never serialized.
 */
using Newtonsoft.Json;

namespace BrariNor.Xamarin.Core.Model.Registration
{
    public class RegistrationRequestModel
    {
        [JsonProperty("code")]
        public string CustomerKey { get; set; }

        [JsonProperty("locale")]
        public string Lang { get; set; }

        [JsonProperty("productCode")]
        public string ProductId { get; set; }

        [JsonIgnore]
        public string ProductVersion { get; set; }
    }
}
