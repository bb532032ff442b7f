/*
 * Holds two screen name strings read from the preScreen and postScreen JSON keys.
 */
using Newtonsoft.Json;

namespace BrariNor.Xamarin.Core.Model.Registration
{
    public class Page
    {
        [JsonProperty("preScreen")]
        public string PreScreen { get; set; }

        [JsonProperty("postScreen")]
        public string PostScreen { get; set; }
    }
}
