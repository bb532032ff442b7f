/*
 * Runs the Xamarin.Auth OAuth2 sign-in through the native login presenter and stores the tokens it
 * returns. Authenticate gets the shared authenticator from AuthenticationState, attaches
 * OnAuthCompleted and OnAuthError, and starts the login. Whichever handler fires detaches both, so
 * a finished sign-in leaves no handlers on the shared instance. On success the token fields become
 * a SAMLResponse, set as platformServices.SAMLData and written encrypted to "AuthenticationData"
 * in the background. AuthCompleted is then raised for the page to act on.
 */
using System;
using System.Threading.Tasks;
using BrariNor.Xamarin.Core.ApiService.RestServices;
using BrariNor.Xamarin.Core.BYPlatformServices;
using BrariNor.Xamarin.Core.DataPreferences;
using BrariNor.Xamarin.Core.DependencyInjection;
using BrariNor.Xamarin.Core.Model.SAML;
using BrariNor.Xamarin.Core.Security;
using Newtonsoft.Json;
using Xamarin.Auth;
using Xamarin.Auth.Presenters;
using Device = Xamarin.Forms.Device;

namespace BrariNor.Xamarin.Authentication.SAML
{
    public class SamlAuthenticator : IAuthenticator
    {
        #region Variables
        private readonly IBYPlatformServices platformServices;

        #endregion

        #region Events

        /// <summary>
        /// Occurs when on authentication completed.
        /// </summary>
        public event EventHandler<AuthenticatorCompletedEventArgs> AuthCompleted;

        /// <summary>
        /// Occurs when on authentication error.
        /// </summary>
        public event EventHandler<AuthenticatorErrorEventArgs> AuthError;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the redirect URI.
        /// </summary>
        /// <value>The redirect URI.</value>
        public string RedirectUri { get; set; }

        #endregion

        #region Constructor

        public SamlAuthenticator()
        {
            platformServices = IocHelper.Resolve<IBYPlatformServices>();
            // The default custom-scheme redirect. It can be changed before the first Authenticate
            // call.
            RedirectUri = $"{platformServices.GetAppPackageName()}:/oauth2redirect";
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Authenticate user with SAML 
        /// </summary>
        /// <returns>The authenticate.</returns>
        public bool Authenticate()
        {
            // AuthenticationState.Get builds the authenticator only on its first call; later calls
            // return the same instance and ignore these arguments, so later configuration or
            // RedirectUri changes are not used. The true argument selects the native UI.
            OAuth2Authenticator authenticator = AuthenticationState.Get(platformServices.AuthConfiguration.ClientId,
                                                                        platformServices.AuthConfiguration.ClientSecret,
                                                                        platformServices.AuthConfiguration.Scope,
                                                                        new Uri(platformServices.AuthConfiguration.AuthorizeUri),
                                                                        new Uri(RedirectUri),
                                                                        new Uri(platformServices.AuthConfiguration.AccessTokenUri),
                                                                        null,
                                                                        true);
            // Both handlers are detached again in OnAuthCompleted and OnAuthError.
            authenticator.Completed += OnAuthCompleted;
            authenticator.Error += OnAuthError;
            AuthenticationState.Authenticator = authenticator;

            OAuthLoginPresenter authenticationLoader = new OAuthLoginPresenter();
            authenticationLoader.Login(authenticator);

            // Always true; the outcome arrives only through AuthCompleted or AuthError.
            return true;
        }

        #endregion

        #region Private Interface methods

        /// <summary>
        /// Handles authentication completed event
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">The result of the completed event as <see cref="AuthenticatorCompletedEventArgs"/>.</param>
        public virtual void OnAuthCompleted(object sender, AuthenticatorCompletedEventArgs e)
        {
            // Handlers stay attached if the sender is not an OAuth2Authenticator.
            if (sender is OAuth2Authenticator authenticator)
            {
                authenticator.Completed -= OnAuthCompleted;
                authenticator.Error -= OnAuthError;
            }

            // The account may also carry refresh_token and expires_in. If either is missing,
            // it is stored as null.
            if (e.IsAuthenticated && e.Account.Properties.ContainsKey("access_token"))
            {
                // TryGetValue leaves the out value null when the key is absent.
                e.Account.Properties.TryGetValue("refresh_token", out var refreshToken);
                e.Account.Properties.TryGetValue("expires_in", out var expiresIn);
                // With a null ExpiresIn, AuthenticationApi.IsTokenExpired counts 0 seconds, so the
                // token is treated as expired at once and a refresh is attempted.
                var request = new SAMLResponse()
                {
                    AccessToken = e.Account.Properties["access_token"],
                    RefreshToken = refreshToken,
                    ExpiresIn = expiresIn,
                    TokenGenerationTime = DateTime.Now
                };
                var response = JsonConvert.SerializeObject(request);
                platformServices.SAMLData = request;
                // The save is not awaited, so AuthCompleted can fire before the preference is
                // written. An exception rethrown by SaveDataToPrefs stays inside the discarded
                // task.
                _ = Task.Run(async () => { await SaveDataToPrefs(response); });
            }
            // Also raised for a cancelled or failed sign-in, so subscribers must check
            // IsAuthenticated.
            AuthCompleted?.Invoke(sender, e);

        }

        /// <summary>
        /// On authentication error handled.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The error result <see cref="AuthenticatorErrorEventArgs"/>.</param>
        public void OnAuthError(object sender, AuthenticatorErrorEventArgs e)
        {
            if (sender is OAuth2Authenticator authenticator)
            {
                authenticator.Completed -= OnAuthCompleted;
                authenticator.Error -= OnAuthError;
            }

            AuthError?.Invoke(sender, e);

        }
        /// <summary>
        /// Save the token details to secure storage
        /// </summary>
        /// <param name="response">Response.</param>
        async Task SaveDataToPrefs(string response)
        {
            // The key is removed before encryption, so if Encrypt throws, no stored data remains
            // and the exception goes to the caller.
            try
            {
                var dataPrefs = IocHelper.Resolve<IPrefrencesService>();
                var securityService = IocHelper.Resolve<ISecurityService>();
                dataPrefs.RemoveKeyFromPrefs("AuthenticationData");
                var encryptedString = await securityService.Encrypt(response);
                dataPrefs.Set("AuthenticationData", encryptedString);
            }
            catch (Exception)
            {
                throw;
            }
        }

        #endregion
    }
}
