/*
 * Per-page configuration read from JSON: a page name, whether the page is enabled, and its list of
 * AppConfigAction switches.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace BrariNor.Xamarin.Core.Model.Registration
{
    public class AppConfiguration
    {
        [JsonProperty("pageName")]
        public string PageName { get; set; }

        [JsonProperty("enabled")]
        public bool Enabled { get; set; }

        [JsonProperty("actions")]
        public List<AppConfigAction> Actions { get; set; }
    }
}
