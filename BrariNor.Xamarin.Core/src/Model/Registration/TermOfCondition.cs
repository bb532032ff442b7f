/*
 * Holds the page object read from the JSON field "page".
 */
using Newtonsoft.Json;

namespace BrariNor.Xamarin.Core.Model.Registration
{
    public class TermOfCondition
    {
        [JsonProperty("page")]
        public Page Page { get; set; }
    }
}
