/*
 * Query-string fragments joined in order by AuthenticationViewModel to form the authorize URL,
 * plus the Kludge key read by AuthenticationApi and a fixed redirect URL.
 */
namespace BrariNor.Xamarin.Authentication.SAML
{
    /// <summary>
    /// Constants Class for extended functionality
    /// </summary>
    public static class Constants
    {
        #region Common Constants

        public const string QuestionMark = "?";
        public const string Ampersand = "&";
        public const string EqualTo = "=";

        /// <summary>
        /// Only this fragment starts with "?"; each later one starts with "&amp;".
        /// </summary>
        public const string ClientID = "?client_id=";
        public const string ResponseType = "&response_type=";
        public const string RedirectUri = "&redirect_uri=";
        public const string ScopeTag = "&scope=";
        public const string Kludge = "KLUDGE";
        public const string AndroidRedirectUrl = "https://www.getpostman.com/oauth2/callback";

        #endregion
    }
}
