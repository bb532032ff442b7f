/*
 * Two label response shapes are defined here. Language-pack labels are read from "key"/"val"
 * entries, while registration labels use "name"/"value". Both label types carry a SQLite
 * auto-increment primary key, and no JSON name is mapped to that Id.
 */
using System.Collections.Generic;
using SQLite;
using Newtonsoft.Json;
namespace BrariNor.Xamarin.Core.Model.LangPack
{
    public class AppLabels
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        [JsonProperty("key")]
        public string Name { get; set; }

        [JsonProperty("val")]
        public string Value { get; set; }

    }

    public class LangPackResponseModel : BaseModel
    {
        /// <summary>
        /// This id is a string taken from the JSON "_id" field, separate from the integer Id on
        /// AppLabels.
        /// </summary>
        [JsonProperty("_id")]
        public string Id { get; set; }

        [JsonProperty("resources")]
        public List<AppLabels> AppLabels { get; set; }

    }

    public class RegistrationLangResponseModel : BaseModel
    {
        /// <summary>
        /// PlatformResources.GetRegistrationLabels iterates this list and matches each label's Name
        /// against its table.
        /// </summary>
        [JsonProperty("resources")]
        public List<RegistrationAppLabels> RegistrationLabels { get; set; }
    }

    public class RegistrationAppLabels
    {
        /// <summary>
        /// Filled by SQLite on insert; JSON deserialization does not map it.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("value")]
        public string Value { get; set; }

    }
}
