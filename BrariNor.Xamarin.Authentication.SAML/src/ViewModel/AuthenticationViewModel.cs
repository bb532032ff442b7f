/*
 * Holds the web view source for the authentication screen and builds the authorize URL from the
 * platform's auth configuration. BuildAuthenticationUrl joins the values in a fixed order and
 * assigns the string to WebViewSource.
 */
using System;
using BrariNor.Xamarin.Core.BYPlatformServices;
using BrariNor.Xamarin.Core.Helpers;
using BrariNor.Xamarin.Core.Network;
using BrariNor.Xamarin.Core.ViewModel;
using Xamarin.Forms;

namespace BrariNor.Xamarin.Authentication.SAML.ViewModel
{
    /// <summary>
    /// View model for Authentication screen
    /// </summary>
    public class AuthenticationViewModel : PlatformBaseViewModel
    {
        private readonly Page _navigationPage;
        private readonly IBYPlatformServices _platformServices;
        private readonly INetworkService _networkService;

        private WebViewSource _WebViewSource;
        /// <summary>
        /// Gets or sets the web view source.
        /// </summary>
        /// <value>The web view source.</value>
        public WebViewSource WebViewSource
        {
            get { return _WebViewSource; }
            set { SetProperty(ref _WebViewSource, value, nameof(WebViewSource)); }
        }

        public AuthenticationViewModel(Page navigationPage, IBYPlatformServices platformServices, INetworkService networkService)
        {
            _navigationPage = navigationPage;
            _networkService = networkService;
            _platformServices = platformServices;
        }

        /// <summary>
        /// Builds the authentication URL.
        /// </summary>
        internal void BuildAuthenticationUrl()
        {
            try
            {
                var config = _platformServices.AuthConfiguration;

                // For example, AuthorizeUri "A", ClientId "c", ResponseType "code", RedirectUri
                // "r" and Scope "s" give
                // "A?client_id=c&response_type=code&redirect_uri=r&scope=s". The values are
                // appended unencoded.
                string tmpUrl = config.AuthorizeUri +
                    Constants.ClientID + config.ClientId +
                    Constants.ResponseType + config.ResponseType +
                    Constants.RedirectUri + config.RedirectUri +
                    Constants.ScopeTag + config.Scope;

                // The string converts implicitly to a URL source. If an exception occurs before
                // this line, WebViewSource keeps its previous value.
                WebViewSource = tmpUrl;
            }
            catch (Exception)
            {
            }
        }

    }
}
