/*
 * Analytics settings read from JSON. They hold a Google Analytics value, separate App Center
 * values for Android and iOS, an analytics user, and nested Firebase options for each platform.
 */
using Newtonsoft.Json;

namespace BrariNor.Xamarin.Core.Model.Registration
{
    public class AnalyticsConfigurations
    {
        [JsonProperty("googleAnalytics")]
        public string GoogleAnalytics { get; set; }

        [JsonProperty("appCenterAnalyticsAndroid")]
        public string AppCenterAnalyticsAndroid { get; set; }

        [JsonProperty("appCenterAnalyticsiOS")]
        public string AppCenterAnalyticsiOS { get; set; }

        [JsonProperty("analyticsUser")]
        public string AnalyticsUser { get; set; }

        /// <summary>
        /// Stays null when the firebaseAnalytics key is absent.
        /// </summary>
        [JsonProperty("firebaseAnalytics")]
        public FirebaseAnalytics FirebaseAnalytics { get; set; }
    }
}
