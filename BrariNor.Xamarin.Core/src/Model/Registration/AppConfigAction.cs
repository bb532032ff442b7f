/*
 * One named action switch of a page configuration, mapped from upper-case JSON keys unlike its
 * camel-case siblings.
 */
using Newtonsoft.Json;

namespace BrariNor.Xamarin.Core.Model.Registration
{
    public class AppConfigAction
    {
        [JsonProperty(PropertyName = "ACTION_NAME")]
        public string ActionName { get; set; }

        [JsonProperty(PropertyName = "ENABLED")]
        public bool Enabled { get; set; }
    }
}
