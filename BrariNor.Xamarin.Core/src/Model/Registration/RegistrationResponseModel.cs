/*
 * Deserialization target for the registration response. It maps each camelCase JSON field to a
 * property and nests typed objects for push, language, theme, workflow, auth, analytics and
 * feature settings. Fields missing from the JSON leave object and list properties null and the
 * DateTime properties at DateTime.MinValue, so readers must handle both.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace BrariNor.Xamarin.Core.Model.Registration
{
    public class RegistrationResponseModel : BaseModel
    {
        /// <summary>
        /// This is a string taken from "_id".
        /// </summary>
        [JsonProperty("_id")]
        public string Id { get; set; }

        [JsonProperty("code")]
        public string Code { get; set; }

        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("productId")]
        public string ProductId { get; set; }

        [JsonProperty("productCode")]
        public string ProductCode { get; set; }

        [JsonProperty("productVersion")]
        public string ProductVersion { get; set; }

        [JsonProperty("customerId")]
        public string CustomerId { get; set; }

        [JsonProperty("customerLogo")]
        public string CustomerLogo { get; set; }

        [JsonProperty("customerShortName")]
        public string CustomerShortName { get; set; }

        /// <summary>
        /// Each entry is kept as a plain string exactly as received. The list is null when the
        /// field is absent.
        /// </summary>
        [JsonProperty("locales")]
        public List<string> Locales { get; set; }

        [JsonProperty("baseURI")]
        public string BaseURI { get; set; }

        [JsonProperty("applicationURI")]
        public string ApplicationURI { get; set; }

        /// <summary>
        /// Values stay strings. PlatformHelpers.GetCPSValueByKey can convert an entry of such a map
        /// to a typed value and returns default(T) for a missing key.
        /// </summary>
        [JsonProperty("genericConfigurations")]
        public Dictionary<string, string> GenericConfigurations { get; set; }

        [JsonProperty("pushConfigurations")]
        public PushConfigurations PushConfigurations { get; set; }

        [JsonProperty("langs")]
        public Langs Langs { get; set; }

        [JsonProperty("theme")]
        public Theme Theme { get; set; }

        [JsonProperty("workflowConfigurations")]
        public WorkflowConfigurations WorkflowConfigurations { get; set; }

        /// <summary>
        /// The property name is singular while the JSON key is the plural "authConfigurations".
        /// </summary>
        [JsonProperty("authConfigurations")]
        public AuthConfiguration AuthConfiguration { get; set; }

        [JsonProperty("appConfigurations")]
        public List<AppConfiguration> AppConfigurations { get; set; }

        [JsonProperty("analyticsConfigurations")]
        public AnalyticsConfigurations AnalyticsConfigurations { get; set; }

        /// <summary>
        /// Read from "analyticsScreenConfigurations", so the property name drops the analytics
        /// prefix.
        /// </summary>
        [JsonProperty("analyticsScreenConfigurations")]
        public List<ScreenConfiguration> ScreenConfigurations { get; set; }

        [JsonProperty("featureConfigurations")]
        public List<FeatureConfiguration> FeatureConfigurations { get; set; }

        /// <summary>
        /// Parsed from the "created" JSON field as a DateTime.
        /// </summary>
        [JsonProperty("created")]
        public DateTime Created { get; set; }

        [JsonProperty("updated")]
        public DateTime Updated { get; set; }
    }
}
