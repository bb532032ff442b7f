/*
 * Has no JsonProperty attributes, so the lowercase property names are used as the field names when
 * serialized.
 */
namespace BrariNor.Xamarin.Core.Model.LangPack
{
    public class LangPackRequestModel
    {
        public string customerkey { get; set; }
        public string lang { get; set; }
        public string productid { get; set; }
    }
}
