/*
 * Returns a usable access token from the platform's stored SAML response, refreshing it at the
 * token endpoint when its lifetime has passed. GetAccessTokenAsync reads GetSamlData; if the
 * Kludge flag is set it uses PerformKludgeTokenCheck, otherwise IsTokenExpired decides whether
 * RefreshTokenAsync must run first. A successful refresh replaces platformServices.SAMLData and
 * rewrites the encrypted "AuthenticationData" preference, which is why the token is read again
 * afterwards. Failures end in an empty string or false, not an exception.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using BrariNor.Xamarin.Core.ApiService.ClientApis.SAMLApi;
using BrariNor.Xamarin.Core.ApiService.RestServices;
using BrariNor.Xamarin.Core.BYPlatformServices;
using BrariNor.Xamarin.Core.DataPreferences;
using BrariNor.Xamarin.Core.DependencyInjection;
using BrariNor.Xamarin.Core.Helpers;
using BrariNor.Xamarin.Core.Model.SAML;
using BrariNor.Xamarin.Core.Security;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace BrariNor.Xamarin.Authentication.SAML.ApiService
{
    public class AuthenticationApi : IAuthenticationApi
    {
        #region Member Variables

        /// <summary>
        /// All three services are resolved once, in the constructor, through IocHelper.
        /// </summary>
        readonly IBYPlatformServices platformServices;
        readonly IPrefrencesService prefrencesService;
        readonly IHttpClientHandler httpClient;

        #endregion

        #region Properties

        public string AccessCode { get; set; }

        #endregion

        public AuthenticationApi()
        {
            platformServices = IocHelper.Resolve<IBYPlatformServices>();
            prefrencesService = IocHelper.Resolve<IPrefrencesService>();
            httpClient = IocHelper.Resolve<IHttpClientHandler>();
        }


        /// <summary>
        /// Returns an empty string when there is no stored response or token, when a needed refresh
        /// fails, or on any exception.
        /// </summary>
        public async Task<string> GetAccessTokenAsync(string code = null)
        {
            try
            {
                // A null or empty code leaves the previous AccessCode in place.
                if (!string.IsNullOrEmpty(code))
                    AccessCode = code;

                var samlResponse = await platformServices.GetSamlData();
                if (samlResponse != null && !string.IsNullOrEmpty(samlResponse.AccessToken))
                {
                    bool isRefreshed = true;
                    // When this flag is true, the ExpiresIn check and the refresh are both
                    // skipped.
                    bool isKludgeRunning = Core.Helpers.PlatformHelpers.GetCPSValueByKey<bool>(platformServices.GenericKeys, Constants.Kludge);
                    if (isKludgeRunning)
                        return await PerformKludgeTokenCheck();


                    // Starts true so that a token that has not expired passes the check below
                    // unchanged.
                    if (IsTokenExpired(samlResponse))
                    {
                        isRefreshed = await RefreshTokenAsync();
                        if (isRefreshed)
                            samlResponse = await platformServices.GetSamlData();
                    }

                    if (!isRefreshed)
                        return string.Empty;

                    return samlResponse.AccessToken;
                }
            }
            catch (Exception)
            {
            }
            return string.Empty;
        }

        async Task<string> PerformKludgeTokenCheck()
        {
            try
            {
                var samlResponse = await platformServices.GetSamlData();
                // A fixed one-minute window that ignores ExpiresIn: generated at 10:00:00 and
                // checked at 10:01:00 gives TotalMinutes 1, so the token is dropped.
                var timeDelta = DateTime.Now - samlResponse.TokenGenerationTime;
                if (timeDelta.TotalMinutes >= 1)
                {
                    //Invalid the token
                    platformServices.SAMLData = null;
                    // Both the in-memory and the persisted copy are cleared, so neither can hand
                    // out the dropped token.
                    prefrencesService.RemoveKeyFromPrefs("AuthenticationData");
                    return string.Empty;
                }
                return samlResponse.AccessToken;
            }
            catch (Exception)
            {
                // This includes a null response from GetSamlData, which fails at the time
                // subtraction.
                return string.Empty;
            }
        }

        /// <summary>
        /// Token expiry check
        /// </summary>
        /// <param name="response"></param>
        /// <returns></returns>
        private bool IsTokenExpired(SAMLResponse response)
        {
            try
            {
                // ExpiresIn is counted in seconds. Generated at 10:00 with "3600" gives 11:00. A
                // null ExpiresIn converts to 0, so the token counts as expired at once. A
                // non-numeric value throws, which GetAccessTokenAsync turns into an empty string.
                var expiryTime = response.TokenGenerationTime.AddSeconds(Convert.ToInt32(response.ExpiresIn));
                // The exact expiry instant already counts as expired.
                if (DateTime.Now < expiryTime)
                    return false;
                else
                    return true;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// The old key is removed before encryption, so a failed Encrypt leaves no stored data.
        /// Errors are swallowed, so a refresh still reports success.
        /// </summary>
        async Task SaveDataToPrefs(string response)
        {
            try
            {
                var securityService = IocHelper.Resolve<ISecurityService>();
                prefrencesService.RemoveKeyFromPrefs("AuthenticationData");
                var encryptedString = await securityService.Encrypt(response);
                prefrencesService.Set("AuthenticationData", encryptedString);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Refreshes the token if the token is expired.
        /// </summary>
        /// <returns>The token asynchronous.</returns>
        public async Task<bool> RefreshTokenAsync()
        {
            try
            {
                var redirectUri = platformServices.AuthConfiguration.RedirectUri;
                // A redirect URI that does not start with "http" is replaced by the package-name
                // scheme, the same form SamlAuthenticator uses for sign-in.
                if (!redirectUri.StartsWith("http", StringComparison.OrdinalIgnoreCase))
                    redirectUri = $"{platformServices.GetAppPackageName()}:/oauth2redirect";

                var samlResponse = await platformServices.GetSamlData();

                // The refresh_token grant uses the stored refresh token. A null stored response
                // throws here and the method returns false.
                var values = new Dictionary<string, string>
	            {
		            { "client_id", platformServices.AuthConfiguration.ClientId },
		            { "client_secret", platformServices.AuthConfiguration.ClientSecret},
		            { "grant_type", "refresh_token" },
		            { "refresh_token", samlResponse.RefreshToken},
		            { "redirect_uri", redirectUri }
	            };
                var request = new HttpRequestMessage(HttpMethod.Post, platformServices.AuthConfiguration.AccessTokenUri) { Content = new FormUrlEncodedContent(values) };

                // The HTTP status is not checked. An error body that has no access_token goes to
                // the else branch.
                var response = await httpClient.SendAsync(request);
                var content = await response.Content.ReadAsStringAsync();
                var responseObject = JsonConvert.DeserializeObject<SAMLResponse>(content);

                if (responseObject != null && !string.IsNullOrEmpty(responseObject.AccessToken))
                {
                    // Expiry is counted from when the response arrives here.
                    responseObject.TokenGenerationTime = DateTime.Now;
                    // The previous refresh token is carried over when the new response has no
                    // refresh token.
                    if (string.IsNullOrEmpty(responseObject.RefreshToken))
                        responseObject.RefreshToken = samlResponse.RefreshToken;
                    platformServices.SAMLData = responseObject;
                    // Serialized after the carry-over, so the stored copy keeps a refresh token
                    // for the next refresh.
                    var converted = JsonConvert.SerializeObject(responseObject);
                    await SaveDataToPrefs(converted);
                    return true;
                }
                else
                {
                    // Clearing the session makes the next GetAccessTokenAsync return an empty
                    // string.
                    platformServices.SAMLData = null;
                    prefrencesService.RemoveKeyFromPrefs("AuthenticationData");
                    //There is no refresh token available
                }
            }
            catch (Exception)
            {
            }
            return false;
        }
    }


}
