using System.Collections.Generic;
using Newtonsoft.Json;

namespace BrariNor.Xamarin.Core.Model.Registration
{
    /// <summary>
    /// Per-page analytics settings: the page name, whether the page is tracked, and its list of
    /// actions.
    /// </summary>
    public class ScreenConfiguration
    {
        [JsonProperty("pageName")]
        public string PageName { get; set; }

        [JsonProperty("trackPage")]
        public bool TrackPage { get; set; }

        [JsonProperty("actions")]
        public List<AppConfigAction> Actions { get; set; }
    }
}
