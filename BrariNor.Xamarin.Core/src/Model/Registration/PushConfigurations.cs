/*
 * Push settings where the JSON keys version and enabled map to PushVersion and IsEnabled.
 */
using Newtonsoft.Json;

namespace BrariNor.Xamarin.Core.Model.Registration
{
    public class PushConfigurations
    {
        [JsonProperty("version")]
        public string PushVersion { get; set; }

        [JsonProperty("enabled")]
        public bool IsEnabled { get; set; }
    }
}
