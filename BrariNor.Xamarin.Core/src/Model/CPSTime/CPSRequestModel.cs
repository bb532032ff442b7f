/*
 * Request body whose properties serialize under the JSON names code, productCode and attribute.
 * CustomerCode is sent as "code".
 */
using Newtonsoft.Json;

namespace BrariNor.Xamarin.Core.Model.CPSTime
{
    public class CPSRequestModel
    {
        [JsonProperty("code")]
        public string CustomerCode { get; set; }
        [JsonProperty("productCode")]
        public string ProductCode { get; set; }
        [JsonProperty("attribute")]
        public string Attribute { get; set; }
    }
}
