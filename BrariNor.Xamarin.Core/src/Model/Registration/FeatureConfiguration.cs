/*
 * Switch for one feature within a module, read from JSON. A missing enabled key leaves the feature
 * disabled, because a bool defaults to false.
 */
using Newtonsoft.Json;

namespace BrariNor.Xamarin.Core.Model.Registration
{
    public class FeatureConfiguration
    {
        [JsonProperty("moduleName")]
        public string ModuleName { get; set; }

        [JsonProperty("featureName")]
        public string FeatureName { get; set; }

        [JsonProperty("enabled")]
        public bool Enabled { get; set; }
    }
}
