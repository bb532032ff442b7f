using System;
using Xamarin.Auth;

namespace BrariNor.Xamarin.Authentication.SAML
{
    /// <summary>
    /// Authenticator interface for external clients
    /// </summary>
    public interface IAuthenticator
    {
        /// <summary>
        /// Gets or sets the redirect URI.
        /// </summary>
        /// <value>The redirect URI.</value>
        string RedirectUri { get; set; }
        /// <summary>
        /// Authenticate this instance.
        /// </summary>
        bool Authenticate();
        /// <summary>
        /// Occurs when [authentication error].
        /// </summary>
        event EventHandler<AuthenticatorErrorEventArgs> AuthError;
        /// <summary>
        /// Occurs when [authentication completed].
        /// </summary>
        event EventHandler<AuthenticatorCompletedEventArgs> AuthCompleted;
    }
}
