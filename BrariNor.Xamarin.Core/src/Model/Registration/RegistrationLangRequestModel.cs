/*
 * Request carrying a locale string, with the success defaults inherited from BaseModel.
 */
using Newtonsoft.Json;

namespace BrariNor.Xamarin.Core.Model.Registration
{
    public class RegistrationLangRequestModel : BaseModel
    {
        [JsonProperty("locale")]
        public string Locale { get; set; }
    }
}
