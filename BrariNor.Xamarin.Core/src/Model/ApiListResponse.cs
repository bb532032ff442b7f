/*
 * Response envelope whose "data" field is read as a list, next to the shared status fields from
 * BaseApiResponse.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace BrariNor.Xamarin.Core.Model
{
    public class ApiListResponse<T> : BaseApiResponse
    {
        [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
        public List<T> Data { get; set; }
    }
}
