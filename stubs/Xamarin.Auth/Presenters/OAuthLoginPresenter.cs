// Stand-in for Xamarin.Auth's login presenter: on a phone it opens the system browser; here the authenticator's own HTTP requests play the browser.
using System.Threading.Tasks;

namespace Xamarin.Auth.Presenters
{
    public class OAuthLoginPresenter
    {
        /// <summary>Starts the sign-in and returns at once, as the browser opening does; the outcome comes through the authenticator's events.</summary>
        public void Login(OAuth2Authenticator authenticator) => Task.Run(authenticator.SignInAsync);
    }
}
