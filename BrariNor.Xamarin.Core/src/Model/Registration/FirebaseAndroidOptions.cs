/*
 * Firebase settings for Android read from JSON. The app id, API key, storage bucket, database URL,
 * project id, sender id and client id are all held as plain strings. The keys match
 * FirebaseIosOptions one for one.
 */
using Newtonsoft.Json;

namespace BrariNor.Xamarin.Core.Model.Registration
{
    public class FirebaseAndroidOptions
    {
        [JsonProperty("googleAppId")]
        public string GoogleAppId { get; set; }

        [JsonProperty("apiKey")]
        public string ApiKey { get; set; }

        [JsonProperty("storageBucket")]
        public string StorageBucket { get; set; }

        [JsonProperty("databaseUrl")]
        public string DatabaseUrl { get; set; }

        [JsonProperty("projectId")]
        public string ProjectId { get; set; }

        [JsonProperty("gcmSenderId")]
        public string GcmSenderId { get; set; }

        [JsonProperty("clientId")]
        public string ClientId { get; set; }
    }
}
