// Stand-in for Xamarin.Auth's OAuth2Authenticator: the authorization-code sign-in that the system browser and the library do on a phone, over HTTP.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace Xamarin.Auth
{
    public delegate Task<string> GetUsernameAsyncFunc(IDictionary<string, string> accountProperties);

    /// <summary>The signed-in account: the token reply's fields as text.</summary>
    public class Account
    {
        public Account(IDictionary<string, string> properties) => Properties = new Dictionary<string, string>(properties);

        public Dictionary<string, string> Properties { get; }
    }

    public class AuthenticatorCompletedEventArgs : EventArgs
    {
        public AuthenticatorCompletedEventArgs(Account account) => Account = account;

        public bool IsAuthenticated => Account != null;
        public Account Account { get; }
    }

    public class AuthenticatorErrorEventArgs : EventArgs
    {
        public AuthenticatorErrorEventArgs(string message) => Message = message;

        public string Message { get; }
    }

    public class OAuth2Authenticator
    {
        static readonly HttpClient Http = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false });

        readonly string clientId, clientSecret, scope;
        readonly Uri authorizeUrl, redirectUrl, accessTokenUrl;

        /// <summary>
        /// getUsernameAsync and isUsingNativeUI are ignored, so the Account has no username;
        /// Xamarin.Auth calls getUsernameAsync to fill in Account.Username.
        /// </summary>
        public OAuth2Authenticator(string clientId, string clientSecret, string scope, Uri authorizeUrl, Uri redirectUrl,
                                   Uri accessTokenUrl, GetUsernameAsyncFunc getUsernameAsync = null, bool isUsingNativeUI = false)
        {
            this.clientId = clientId;
            this.clientSecret = clientSecret;
            this.scope = scope;
            this.authorizeUrl = authorizeUrl;
            this.redirectUrl = redirectUrl;
            this.accessTokenUrl = accessTokenUrl;
        }

        public event EventHandler<AuthenticatorCompletedEventArgs> Completed;
        public event EventHandler<AuthenticatorErrorEventArgs> Error;

        /// <summary>
        /// Opens the authorize page, follows its redirects until one comes back to the redirect URL (as the
        /// browser hands it to the app), then exchanges the code for tokens; raises Completed or Error.
        /// </summary>
        internal async Task SignInAsync()
        {
            try
            {
                // No state value is sent or checked, unlike Xamarin.Auth, which adds one to the
                // authorize request and compares it on the way back.
                var url = new Uri(authorizeUrl.AbsoluteUri + (string.IsNullOrEmpty(authorizeUrl.Query) ? "?" : "&") +
                    Form(new Dictionary<string, string> { ["client_id"] = clientId, ["redirect_uri"] = redirectUrl.OriginalString, ["response_type"] = "code", ["scope"] = scope }));
                // No page is shown: Location headers are followed by plain GET requests until one
                // reaches the redirect path, so a sign-in that needs a form to be filled fails
                // here.
                while (!IsRedirect(url))
                {
                    using (var page = await Http.GetAsync(url))
                    {
                        if (page.Headers.Location == null)
                        {
                            RaiseError($"The sign-in page answered {(int)page.StatusCode} and did not return to the app");
                            return;
                        }
                        url = new Uri(url, page.Headers.Location);
                    }
                }
                var reply = Query(url);
                if (reply.TryGetValue("error", out var error) || !reply.TryGetValue("code", out var code))
                {
                    RaiseError(reply.TryGetValue("error_description", out var description) ? description : error ?? "No code came back");
                    return;
                }

                var exchange = new Dictionary<string, string> { ["grant_type"] = "authorization_code", ["code"] = code, ["redirect_uri"] = redirectUrl.OriginalString, ["client_id"] = clientId };
                if (!string.IsNullOrEmpty(clientSecret))
                    exchange["client_secret"] = clientSecret;
                using (var response = await Http.PostAsync(accessTokenUrl, new FormUrlEncodedContent(exchange)))
                {
                    var body = await response.Content.ReadAsStringAsync();
                    var properties = body.TrimStart().StartsWith("{")
                        ? JObject.Parse(body).Properties().ToDictionary(p => p.Name, p => p.Value.ToString())
                        : new Dictionary<string, string>();
                    if (!response.IsSuccessStatusCode || !properties.ContainsKey("access_token"))
                    {
                        RaiseError(properties.TryGetValue("error_description", out var description) ? description
                            : properties.TryGetValue("error", out var tokenError) ? tokenError : $"The token request answered {(int)response.StatusCode}");
                        return;
                    }
                    Completed?.Invoke(this, new AuthenticatorCompletedEventArgs(new Account(properties)));
                }
            }
            catch (Exception ex)
            {
                RaiseError(ex.Message);
            }
        }

        void RaiseError(string message) => Error?.Invoke(this, new AuthenticatorErrorEventArgs(message));

        bool IsRedirect(Uri url) =>
            string.Equals(url.GetLeftPart(UriPartial.Path), redirectUrl.GetLeftPart(UriPartial.Path), StringComparison.OrdinalIgnoreCase);

        static string Form(Dictionary<string, string> values) =>
            string.Join("&", values.Where(v => v.Value != null).Select(v => v.Key + "=" + Uri.EscapeDataString(v.Value)));

        static Dictionary<string, string> Query(Uri url) =>
            url.Query.TrimStart('?').Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(pair => pair.Split(new[] { '=' }, 2))
                .ToDictionary(pair => Uri.UnescapeDataString(pair[0]), pair => pair.Length > 1 ? Uri.UnescapeDataString(pair[1].Replace('+', ' ')) : string.Empty);
    }
}
