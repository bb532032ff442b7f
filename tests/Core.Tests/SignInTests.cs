/*
 * Drives sign-in after registration with the SAML authenticator and its API registered before
 * PlatformCore.Initialize, against the server that CpsServerFixture runs, and each test begins
 * signed out. Tests push an AuthenticationPage and either wait with Phone.Until for the next page
 * and the encrypted tokens under "AuthenticationData", or, for a custom-scheme redirect, catch
 * AuthCompleted or AuthError. EditClient changes the DEMO customer's auth configuration on the
 * server so that the IdP refuses, and each such change is undone in finally. Token tests then move
 * the generation time back to force a refresh or a drop.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using IAuthenticator = BrariNor.Xamarin.Authentication.SAML.IAuthenticator;
using SamlAuthenticator = BrariNor.Xamarin.Authentication.SAML.SamlAuthenticator;
using BrariNor.Xamarin.Authentication.SAML.ApiService;
using BrariNor.Xamarin.Authentication.SAML.Views;
using BrariNor.Xamarin.Core;
using BrariNor.Xamarin.Core.ApiService.ClientApis.SAMLApi;
using BrariNor.Xamarin.Core.AppStart;
using BrariNor.Xamarin.Core.BYPlatformServices;
using BrariNor.Xamarin.Core.DataPreferences;
using BrariNor.Xamarin.Core.DependencyInjection;
using BrariNor.Xamarin.Core.Model.SAML;
using BrariNor.Xamarin.Core.Security;
using Newtonsoft.Json;
using Xamarin.Auth;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Stub;
using Xunit;
using static BrariNor.Core.Tests.Phone;

namespace BrariNor.Core.Tests
{
    /// <summary>Sign-in (part 001) after registration: its page and services, joined as the host joins them, against the stand-in server.</summary>
    public class SignInTests : IClassFixture<CpsServerFixture>, IDisposable
    {
        /// <summary>
        /// Static, so the app starts once for the class even though xUnit builds a new instance for
        /// each test.
        /// </summary>
        static Application app;
        readonly CpsServerFixture server;
        readonly IBYPlatformServices platform;
        readonly IPrefrencesService prefs;

        public SignInTests(CpsServerFixture server)
        {
            this.server = server;
            Phone.Start();
            // Each instance points the phone folders at a "signin" subfolder of Phone.Folder;
            // Dispose points them back, so other test classes keep their own phone data.
            var folder = Path.Combine(Phone.Folder, "signin");
            Environment.SetEnvironmentVariable("BRARINOR_PHONE_DIR", folder);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(folder, "appdata"));
            if (app == null)
            {
                // One start of the app, as the host does it, registered with the DEMO customer.
                Constants.BASE_URL = server.BaseUrl;
                Peldavik.Xamarin.Database.Sqlite.SQLite.Initialize();
                // Registered as singletons before PlatformCore.Initialize, so every Resolve of
                // IAuthenticator in these tests gets the one instance whose events they watch.
                IocHelper.RegisterSingleton<IAuthenticator, SamlAuthenticator>();
                IocHelper.RegisterSingleton<IAuthenticationApi, AuthenticationApi>();
                PlatformCore.Initialize("BRARINOR_HOST");
                var services = IocHelper.Resolve<IBYPlatformServices>();
                services.CustomerKey = "DEMO";
                // CustomerKey selects the DEMO customer before its configuration is loaded from
                // the server; the result is waited on with .Result because a constructor cannot
                // await.
                Assert.True(services.RefreshCpsConfiguration("en").Result.Success);
                // With PlatformCore.Navigation as the main page, pages pushed there are what the
                // tests see as CurrentPage and NavigationStack.
                app = new ByApplication { MainPage = PlatformCore.Navigation };
                PlatformStub.LoadApplication(app);
            }
            platform = IocHelper.Resolve<IBYPlatformServices>();
            prefs = IocHelper.Resolve<IPrefrencesService>();
            // Signed out: no tokens in memory or storage.
            prefs.RemoveKeyFromPrefs("AuthenticationData");
            platform.SAMLData = null;
        }

        public void Dispose()
        {
            // Undoes the constructor's switch of the phone folders to "signin".
            Environment.SetEnvironmentVariable("BRARINOR_PHONE_DIR", Phone.Folder);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Phone.Folder, "appdata"));
        }

        [Fact]
        public async Task WebViewSignInStoresTheTokensAndShowsTheNextPage()
        {
            var next = await SignInInWebView();

            Assert.Same(next, PlatformCore.Navigation.CurrentPage);
            Assert.False(string.IsNullOrEmpty(platform.SAMLData.AccessToken));
            Assert.Equal(platform.SAMLData.AccessToken, Stored().AccessToken);
            // The lifetime is kept as the text "3600" from the token response.
            Assert.Equal("3600", Stored().ExpiresIn);
        }

        [Fact]
        public async Task WebViewSignInRefusedAtTheTokenExchangeStaysOnThePageAndAReloadSignsIn()
        {
            var next = new ContentPage { Title = "Home" };
            var page = new AuthenticationPage(next);
            // The IdP's operator changes the client's secret: a code is issued but not exchanged.
            EditClient(auth => auth["clientSecret"] = "rotated");
            try
            {
                // Counting the token exchanges before the push lets Until wait for this page's own
                // exchange.
                var exchanges = server.Requests.Count(r => r == "POST token");
                await PlatformCore.Navigation.PushAsync(page);
                await Until(() => server.Requests.Count(r => r == "POST token") > exchanges);
                // The short delay gives the page time to react to the refused exchange; it must
                // still be current with nothing stored.
                await Task.Delay(300);
                Assert.Same(page, PlatformCore.Navigation.CurrentPage);
                Assert.Null(Stored());
            }
            finally
            {
                EditClient(auth => auth["clientSecret"] = "demo-secret");
            }

            var model = (BrariNor.Xamarin.Authentication.SAML.ViewModel.AuthenticationViewModel)page.BindingContext;
            // A new UrlWebViewSource with the same Url reloads the web view; with the secret
            // restored, this sign-in goes through.
            model.WebViewSource = new UrlWebViewSource { Url = ((UrlWebViewSource)model.WebViewSource).Url };
            await Until(() => PlatformCore.Navigation.CurrentPage == next && Stored() != null);
        }

        [Fact]
        public void SystemBrowserSignInWithoutRefreshTokenOrExpiryStillSignsIn()
        {
            // Cast to SamlAuthenticator so OnAuthCompleted can be called directly, as the system
            // browser's callback would call it, with an account holding only an access token.
            var authenticator = (SamlAuthenticator)IocHelper.Resolve<IAuthenticator>();
            AuthenticatorCompletedEventArgs completed = null;
            EventHandler<AuthenticatorCompletedEventArgs> handler = (s, e) => completed = e;
            authenticator.AuthCompleted += handler;
            try
            {
                authenticator.OnAuthCompleted(null, new AuthenticatorCompletedEventArgs(new Account(new System.Collections.Generic.Dictionary<string, string> { ["access_token"] = "only-access" })));
            }
            finally
            {
                // The handler is removed so completions in later tests do not write into this
                // test's local.
                authenticator.AuthCompleted -= handler;
            }

            // A missing refresh_token and expires_in do not fail the sign-in: SAMLData gets the
            // access token and a null refresh token.
            Assert.True(completed.IsAuthenticated);
            Assert.Equal("only-access", platform.SAMLData.AccessToken);
            Assert.Null(platform.SAMLData.RefreshToken);
        }

        [Fact]
        public async Task SystemBrowserSignInCompletesStoresTheTokensAndShowsTheNextPage()
        {
            var (args, _, next) = await SignInInSystemBrowser();

            Assert.True(args.IsAuthenticated);
            await Until(() => PlatformCore.Navigation.Navigation.NavigationStack.Contains(next) && Stored() != null);
            Assert.Equal(args.Account.Properties["access_token"], Stored().AccessToken);
            Assert.Equal(args.Account.Properties["refresh_token"], platform.SAMLData.RefreshToken);

            // Signed out and back on a new sign-in page, the user signs in again: only the new page moves on.
            platform.SignOutUser();
            // After SignOutUser the two pops take off the next page and the sign-in page, so the
            // new sign-in page goes onto what was below them.
            await PlatformCore.Navigation.PopAsync();
            await PlatformCore.Navigation.PopAsync();
            var (again, _, second) = await SignInInSystemBrowser();

            Assert.True(again.IsAuthenticated);
            await Until(() => PlatformCore.Navigation.Navigation.NavigationStack.Contains(second));
            var stack = PlatformCore.Navigation.Navigation.NavigationStack;
            // The second sign-in moves on from the new page only: its next page is on top with
            // that AuthenticationPage beneath, and the first run's next page is not pushed again.
            Assert.Same(second, stack.Last());
            Assert.IsType<AuthenticationPage>(stack[stack.Count - 2]);
            Assert.DoesNotContain(next, stack);
        }

        [Fact]
        public async Task SystemBrowserSignInRefusedByTheIdPRaisesAuthErrorAndStaysOnThePage()
        {
            // The IdP no longer knows the app's client.
            EditClient(auth => auth["clientId"] = "retired-app");
            try
            {
                // The IdP's refusal of an unknown client arrives as AuthError, whose message names
                // the cause; the next page is never pushed and no tokens are stored.
                var (_, error, next) = await SignInInSystemBrowser();

                Assert.Contains("Unknown client", error.Message);
                Assert.DoesNotContain(next, PlatformCore.Navigation.Navigation.NavigationStack);
                Assert.Null(Stored());

                // The user leaves the refused page and, once the IdP knows the client again, signs in on a new one: only that one moves on.
                await PlatformCore.Navigation.PopAsync();
                EditClient(auth => auth["clientId"] = "demo-app");
                var (_, _, second) = await SignInInSystemBrowser();
                await Until(() => PlatformCore.Navigation.Navigation.NavigationStack.Contains(second));
                Assert.DoesNotContain(next, PlatformCore.Navigation.Navigation.NavigationStack);
            }
            finally
            {
                EditClient(auth => auth["clientId"] = "demo-app");
            }
        }

        [Fact]
        public async Task AccessTokenIsTheStoredOneWhileValidAndARefreshedOneOnceExpired()
        {
            await SignInInWebView();
            var first = platform.SAMLData.AccessToken;
            var requests = server.Requests.Count(r => r == "POST token");

            // While the token is fresh, GetAccessToken returns the stored one without a token
            // request, as the unchanged count of "POST token" shows.
            Assert.Equal(first, await platform.GetAccessToken());
            Assert.Equal(first, platform.AccessToken);
            Assert.Equal(requests, server.Requests.Count(r => r == "POST token"));

            // Moving the generation time 3601 seconds back puts the token one second past its
            // 3600-second lifetime, so the next GetAccessToken fetches and stores a new one.
            platform.SAMLData.TokenGenerationTime = DateTime.Now.AddSeconds(-3601);
            var second = await platform.GetAccessToken();

            Assert.NotEqual(first, second);
            Assert.Equal(second, Stored().AccessToken);
            Assert.Equal(second, platform.AccessToken);
        }

        [Fact]
        public async Task KludgeKeyDropsTheTokenAfterOneMinute()
        {
            await SignInInWebView();
            // With the "KLUDGE" generic key set to "true", a token one minute old is dropped:
            // GetAccessToken gives an empty string and the stored tokens are removed.
            platform.GenericKeys["KLUDGE"] = "true";
            try
            {
                var token = platform.SAMLData.AccessToken;
                Assert.Equal(token, await platform.GetAccessToken());

                platform.SAMLData.TokenGenerationTime = DateTime.Now.AddMinutes(-1);
                Assert.Equal(string.Empty, await platform.GetAccessToken());
                Assert.Null(Stored());
            }
            finally
            {
                // The key is removed so other tests get the normal token lifetime.
                platform.GenericKeys.Remove("KLUDGE");
            }
        }

        [Fact]
        public async Task ForcedRefreshUpdatesTheStoredTokenOrClearsItWhenRefused()
        {
            await SignInInWebView();
            var first = platform.SAMLData.AccessToken;

            // RefreshAccessToken refreshes even though the token is still valid, and stores the
            // new token.
            Assert.True(await platform.RefreshAccessToken());
            Assert.NotEqual(first, platform.SAMLData.AccessToken);
            Assert.Equal(platform.SAMLData.AccessToken, Stored().AccessToken);

            // The IdP's operator changes the client's secret: the refresh is refused.
            EditClient(auth => auth["clientSecret"] = "rotated");
            try
            {
                // A refused refresh returns false and clears both the stored tokens and what
                // GetSamlData gives.
                Assert.False(await platform.RefreshAccessToken());
                Assert.Null(Stored());
                Assert.Null(await platform.GetSamlData());
            }
            finally
            {
                EditClient(auth => auth["clientSecret"] = "demo-secret");
            }
        }

        /// <summary>Shows the sign-in page of the DEMO customer (http redirect: the embedded web view) and waits for the next page and the stored tokens.</summary>
        async Task<Page> SignInInWebView()
        {
            var next = new ContentPage { Title = "Home" };
            await PlatformCore.Navigation.PushAsync(new AuthenticationPage(next));
            await Until(() => PlatformCore.Navigation.CurrentPage == next && Stored() != null);
            return next;
        }

        /// <summary>Shows the sign-in page for a custom-scheme redirect (the system browser path) and waits for AuthCompleted or AuthError.</summary>
        async Task<(AuthenticatorCompletedEventArgs, AuthenticatorErrorEventArgs, Page)> SignInInSystemBrowser()
        {
            var authenticator = IocHelper.Resolve<IAuthenticator>();
            // One TaskCompletionSource takes whichever event comes first; TrySetResult ignores any
            // later one.
            var outcome = new TaskCompletionSource<EventArgs>();
            EventHandler<AuthenticatorCompletedEventArgs> completed = (s, e) => outcome.TrySetResult(e);
            EventHandler<AuthenticatorErrorEventArgs> failed = (s, e) => outcome.TrySetResult(e);
            authenticator.AuthCompleted += completed;
            authenticator.AuthError += failed;
            var config = platform.AuthConfiguration;
            var redirect = config.RedirectUri;
            // The configuration object is shared, so its RedirectUri is put back in finally for
            // the other tests.
            config.RedirectUri = "com.brarinor.app:/oauth2redirect";
            try
            {
                var next = new ContentPage { Title = "Home" };
                await PlatformCore.Navigation.PushAsync(new AuthenticationPage(next));
                // WaitAsync bounds the wait to 10 seconds, so a sign-in that raises neither event
                // fails the test.
                var result = await outcome.Task.WaitAsync(TimeSpan.FromSeconds(10));
                // Only one of the two casts is non-null, depending on which event fired.
                return (result as AuthenticatorCompletedEventArgs, result as AuthenticatorErrorEventArgs, next);
            }
            finally
            {
                config.RedirectUri = redirect;
                authenticator.AuthCompleted -= completed;
                authenticator.AuthError -= failed;
            }
        }

        /// <summary>
        /// The change receives the DEMO customer's authConfigurations object from the server's data
        /// and edits it in place.
        /// </summary>
        void EditClient(Action<System.Text.Json.Nodes.JsonObject> change) =>
            server.Edit(data => change(server.Customer(data, "DEMO")["configuration"]["authConfigurations"].AsObject()));

        /// <summary>The tokens in storage (encrypted "AuthenticationData"), or null.</summary>
        SAMLResponse Stored()
        {
            // Read without decryption, so this is the encrypted text; an empty value means signed
            // out.
            var stored = prefs.Get("AuthenticationData", string.Empty);
            if (string.IsNullOrEmpty(stored))
                return null;
            // Decrypt is waited on with .Result because Stored is also called inside Until's
            // synchronous predicate.
            return JsonConvert.DeserializeObject<SAMLResponse>(IocHelper.Resolve<ISecurityService>().Decrypt(stored).Result);
        }
    }
}
