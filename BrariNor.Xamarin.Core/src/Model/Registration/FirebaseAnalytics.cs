/*
 * Groups the Firebase option sets for Android and iOS; either one stays null when its key is
 * missing from the JSON.
 */
using Newtonsoft.Json;

namespace BrariNor.Xamarin.Core.Model.Registration
{
    public class FirebaseAnalytics
    {
        [JsonProperty("firebaseAndroidOptions")]
        public FirebaseAndroidOptions FirebaseAndroidOptions { get; set; }

        [JsonProperty("firebaseiOSOptions")]
        public FirebaseIosOptions FirebaseIosOptions { get; set; }
    }
}
