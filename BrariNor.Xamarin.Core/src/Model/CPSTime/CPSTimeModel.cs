/*
 * Response model that reads the JSON fields updated and timestamp as DateTime values and inherits
 * BaseModel.
 */
using System;
using Newtonsoft.Json;

namespace BrariNor.Xamarin.Core.Model.CPSTime
{
    public class CPSTimeModel : BaseModel
    {
        [JsonProperty("updated")]
        public DateTime LastUpdatedTime { get; set; }

        [JsonProperty("timestamp")]
        public DateTime CurrentServerTime { get; set; }
    }
}
