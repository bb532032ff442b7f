using System;
using Xamarin.Auth;

namespace BrariNor.Xamarin.Authentication.SAML
{
    /// <summary>
    /// Holds a single OAuth2Authenticator for the whole process. It lives as long as the app does.
    /// </summary>
    public static class AuthenticationState
    {
        #region Member Variables

        /// <summary>
        /// This field is read and written only by Get. The Authenticator property below has
        /// separate storage and never touches it.
        /// </summary>
        static OAuth2Authenticator authenticator;

        #endregion

        #region Properties

        /// <summary>
        /// Gets/ Sets the OAuth2 authentication
        /// </summary>
        /// <value>The authenticator.</value>
        public static OAuth2Authenticator Authenticator { get; set; }

        #endregion

        #region Constructor

        /// <summary>
        /// Gets the shared <see cref="OAuth2Authenticator"/>, creating it on first use.
        /// </summary>
        /// <returns>The get.</returns>
        /// <param name="clientId">Client identifier.</param>
        /// <param name="clientSecret">Client secret.</param>
        /// <param name="scope">Scope.</param>
        /// <param name="authorizeUrl">Authorize URL.</param>
        /// <param name="redirectUrl">Redirect URL.</param>
        /// <param name="accessTokenUrl">Access token URL.</param>
        /// <param name="getUsernameAsync">Get username async.</param>
        /// <param name="isUsingNativeUI">If set to <c>true</c> is using native ui.</param>
        public static OAuth2Authenticator Get(string clientId,
                                              string clientSecret,
                                              string scope,
                                              Uri authorizeUrl,
                                              Uri redirectUrl,
                                              Uri accessTokenUrl,
                                              GetUsernameAsyncFunc getUsernameAsync = null,
                                              bool isUsingNativeUI = false)
        {
            // Only the first call's arguments take effect. Later calls return the same instance
            // and ignore their arguments, so a later change of configuration is not applied.
            if (authenticator is null)
                authenticator = new OAuth2Authenticator(clientId,
                                                        clientSecret,
                                                        scope,
                                                        authorizeUrl,
                                                        redirectUrl,
                                                        accessTokenUrl,
                                                        getUsernameAsync,
                                                        isUsingNativeUI);
            return authenticator;
        }

        #endregion
    }
}
