/*
 * Authentication settings read from JSON. They cover OAuth-style fields such as the authorize and
 * token endpoints, client credentials, redirect URI, scope, response type and grant type, plus an
 * authority base with a sign-in policy.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace BrariNor.Xamarin.Core.Model.Registration
{
    public class AuthConfiguration
    {
        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("enabled")]
        public bool Enabled { get; set; }

        [JsonProperty("authorizeUri")]
        public string AuthorizeUri { get; set; }

        [JsonProperty("clientId")]
        public string ClientId { get; set; }

        [JsonProperty("clientSecret")]
        public string ClientSecret { get; set; }

        [JsonProperty("redirectUri")]
        public string RedirectUri { get; set; }

        /// <summary>
        /// Scope is a single string while Scopes below holds an array; both are read independently
        /// and nothing here ties them together.
        /// </summary>
        [JsonProperty("scope")]
        public string Scope { get; set; }

        [JsonProperty("responseType")]
        public string ResponseType { get; set; }

        [JsonProperty("grantType")]
        public string GrantType { get; set; }

        [JsonProperty("accessTokenUri")]
        public string AccessTokenUri { get; set; }

        [JsonProperty("authorityBase")]
        public string AuthorityBase { get; set; }

        [JsonProperty("policySignin")]
        public string PolicySignin { get; set; }

        [JsonProperty("scopes")]
        public string[] Scopes { get; set; }

        [JsonProperty("singleLogoutUrl")]
        public string SingleLogoutUrl { get; set; }

        /// <summary>
        /// Free-form string pairs; the dictionary stays null when the key is missing.
        /// </summary>
        [JsonProperty("extraQueryParameters")]
        public Dictionary<string, string> ExtraQueryParameters { get; set; }

        /// <summary>
        /// A missing key leaves this false, because a bool defaults to false.
        /// </summary>
        [JsonProperty("useEmbeddedWebView")]
        public bool UseEmbeddedWebView { get; set; }
    }
}
