/*
 * Token response read from snake_case JSON keys, with expires_in kept as a string.
 * TokenGenerationTime has no attribute, so Newtonsoft maps it by its own name.
 */
using System;
using Newtonsoft.Json;

namespace BrariNor.Xamarin.Core.Model.SAML
{
    public class SAMLResponse
    {
        [JsonProperty("access_token")]
        public string AccessToken { get; set; }

        [JsonProperty("token_type")]
        public string TokenType { get; set; }

        [JsonProperty("expires_in")]
        public string ExpiresIn { get; set; }

        [JsonProperty("refresh_token")]
        public string RefreshToken { get; set; }

        public DateTime TokenGenerationTime { get; set; }
    }
}
