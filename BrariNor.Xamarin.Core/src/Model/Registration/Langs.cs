/*
 * Per-language content read from JSON: an id and a code, help and support links, about and terms
 * text, and support contact, email and content strings.
 */
using Newtonsoft.Json;

namespace BrariNor.Xamarin.Core.Model.Registration
{
    public class Langs
    {
        [JsonProperty("langId")]
        public string LangId { get; set; }

        [JsonProperty("langCode")]
        public string LangCode { get; set; }

        /// <summary>
        /// The property keeps the upper-case URI suffix of its JSON key, as SupportURI does.
        /// </summary>
        [JsonProperty("helpURI")]
        public string HelpURI { get; set; }

        [JsonProperty("about")]
        public string About { get; set; }

        [JsonProperty("tos")]
        public string Tos { get; set; }

        [JsonProperty("supportContact")]
        public string SupportContact { get; set; }

        [JsonProperty("supportURI")]
        public string SupportURI { get; set; }

        [JsonProperty("supportEmail")]
        public string SupportEmail { get; set; }

        [JsonProperty("supportContent")]
        public string SupportContent { get; set; }
    }
}
