using System;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web;
using BrariNor.Xamarin.Authentication.SAML.ViewModel;
using BrariNor.Xamarin.Core.ApiService.ClientApis.SAMLApi;
using BrariNor.Xamarin.Core.ApiService.RestServices;
using BrariNor.Xamarin.Core.BYPlatformServices;
using BrariNor.Xamarin.Core.DataPreferences;
using BrariNor.Xamarin.Core.DependencyInjection;
using BrariNor.Xamarin.Core.Model.SAML;
using BrariNor.Xamarin.Core.Network;
using BrariNor.Xamarin.Core.Security;
using Newtonsoft.Json;
using Xamarin.Auth;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.Xaml;
using static Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page;
using static Xamarin.Forms.PlatformConfiguration.AndroidSpecific.Application;
using WindowSoftInputModeAdjust = Xamarin.Forms.PlatformConfiguration.AndroidSpecific.WindowSoftInputModeAdjust;

namespace BrariNor.Xamarin.Authentication.SAML.Views
{
    /// <summary>
    /// Authentication Web View used for authentication and token generation
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AuthenticationPage : ContentPage
    {
        #region Initialization
        IBYPlatformServices platformServices;
        INetworkService networkService;
        IAuthenticationApi authenticationApi;
        IAuthenticator samlAuthenticator;
        string code;
        /// <summary>
        /// The page pushed after sign-in succeeds. Both sign-in paths push this same instance.
        /// </summary>
        private Page NextPage;
        /// <summary>
        /// Constructor to Navigation to page on successful authentication
        /// </summary>
        /// <param name="page">Page to be navigated to after successful authentication</param>
        public AuthenticationPage(Page page)
        {
            InitializeComponent();
            authenticationApi = IocHelper.Resolve<IAuthenticationApi>();
            NextPage = page;
            platformServices = IocHelper.Resolve<IBYPlatformServices>();
            On<iOS>().SetUseSafeArea(true);
            // Resize keeps the web page's input fields visible above the Android soft keyboard.
            Application.Current?.On<Android>()?.UseWindowSoftInputModeAdjust(WindowSoftInputModeAdjust.Resize);
            NavigationPage.SetHasNavigationBar(this, false);
            networkService = IocHelper.Resolve<INetworkService>();

            // An http(s) redirect selects the embedded WebView, with the code exchanged on this
            // page. Any other scheme goes through Xamarin.Auth in the system browser.
            if (platformServices.AuthConfiguration.RedirectUri.StartsWith("http", StringComparison.OrdinalIgnoreCase))
            {
                BindingContext = new AuthenticationViewModel(page, platformServices, networkService);
                //load all the auth configurations 
                ((AuthenticationViewModel)BindingContext).BuildAuthenticationUrl();
                // The navigation is never cancelled. Exceptions from the exchange are shown to
                // the user, and a later matching navigation may try again.
                WebView.Navigating += async (sender, e) =>
                {
                    try
                    {
                        await AuthenticationNavigatingAsync(sender, e);
                    }
                    catch (Exception ex)
                    {
                        code = null;
                        await DisplayAlert("Sign-in failed", ex.Message, "OK");
                    }
                };
            }
            else
            {
                samlAuthenticator = IocHelper.Resolve<IAuthenticator>();
                // Subscribe before Authenticate so that a completion raised during the call is not
                // missed.
                samlAuthenticator.AuthCompleted += OnAuthCompleted;
                samlAuthenticator.Authenticate();
            }
        }

        /// <summary>
        /// Handler on the Auth authentication completion.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">The completion event arguments as <see cref="AuthenticatorCompletedEventArgs"/> </param>
        private void OnAuthCompleted(object sender, AuthenticatorCompletedEventArgs e)
        {
            // The authenticator is shared: this page's sign-in is over, so a later one is not its.
            samlAuthenticator.AuthCompleted -= OnAuthCompleted;
            if (e.IsAuthenticated)
            {
                // Pushed only on success. On failure this page stays where it is.
                Application.Current.MainPage.Navigation.PushAsync(NextPage);
            }

        }

        /// <summary>
        /// A page that is left (popped or removed) no longer listens for a sign-in.
        /// </summary>
        protected override void OnParentSet()
        {
            base.OnParentSet();
            if (Parent == null && samlAuthenticator != null)
                samlAuthenticator.AuthCompleted -= OnAuthCompleted;
        }

        #endregion

        #region Events

        /// <summary>
        /// Authenticationweb view initialization and get Redirect URL
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">The Navgigation event arguments as <see cref="WebNavigatingEventArgs"/> </param>
        async Task AuthenticationNavigatingAsync(object sender, WebNavigatingEventArgs e)
        {
            var url = e.Url;
            var baseRedirect = GetBaseDomain(new Uri(platformServices.AuthConfiguration.RedirectUri).Host);
            var loadedDomain = GetBaseDomain(new Uri(url).Host);

            // Once code is set, later matching navigations are ignored, so the exchange runs at
            // most once per page instance.
            if (baseRedirect.Equals(loadedDomain, StringComparison.OrdinalIgnoreCase) && string.IsNullOrEmpty(code))
            {
                try
                {
                    Uri uriResult = new Uri(url);
                    // With no code parameter this is null, so the check above lets the next
                    // matching navigation try again.
                    code = HttpUtility.ParseQueryString(uriResult.Query).Get("code");
                    if (string.IsNullOrEmpty(code))
                        return;
                    var accessToken = await GetAccessToken(code);
                    // NextPage is pushed only when the exchange produced a token. Otherwise the
                    // code is dropped, so a later matching navigation may try again.
                    if (string.IsNullOrEmpty(accessToken))
                    {
                        code = null;
                        return;
                    }
                    await Application.Current.MainPage.Navigation.PushAsync(NextPage);
                }
                catch (Exception)
                {
                    throw;
                }
            }
        }

        #endregion

        #region Custom Methods

        /// <summary>
        /// Gets the access token asynchronous.
        /// </summary>
        /// <returns>The access token asynchronous.</returns>
        /// <param name="code">Code.</param>
        private async Task<string> GetAccessToken(string code)
        {
            var values = new System.Collections.Generic.Dictionary<string, string>
	            {
		            { "client_id", platformServices.AuthConfiguration.ClientId },
		            { "client_secret", platformServices.AuthConfiguration.ClientSecret},
		            { "grant_type", "authorization_code" },
		            { "code", code},
		            { "redirect_uri", platformServices.AuthConfiguration.RedirectUri }
	            };

            // Standard OAuth2 authorization_code grant. redirect_uri must equal the one sent in
            // the authorize request.
            var request = new HttpRequestMessage(HttpMethod.Post, platformServices.AuthConfiguration.AccessTokenUri) { Content = new FormUrlEncodedContent(values) };

            var httpClient = IocHelper.Resolve<IHttpClientHandler>();
            var response = await (await httpClient.SendAsync(request)).Content.ReadAsStringAsync();

            // The raw response body is what gets stored, so values set on samlResponse afterwards
            // exist only in memory.
            var samlResponse = JsonConvert.DeserializeObject<SAMLResponse>(response);
            if (samlResponse != null && !string.IsNullOrEmpty(samlResponse.AccessToken))
            {
                samlResponse.TokenGenerationTime = DateTime.Now;
                platformServices.SAMLData = samlResponse;
                // Not awaited. The method returns before the encrypted write completes.
                SaveDataToPrefs(response);
                return samlResponse.AccessToken;
            }
            return string.Empty;
        }


        /// <summary>
        /// Save the token details to secure storage
        /// </summary>
        /// <returns>The data to preferences.</returns>
        /// <param name="response">Response.</param>
        async Task SaveDataToPrefs(string response)
        {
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

        /// <summary>
        /// Gets the base domain.
        /// </summary>
        /// <returns>The base domain.</returns>
        /// <param name="domainName">Domain name.</param>
        public static string GetBaseDomain(string domainName)
        {
            string[] nameValues = domainName.Split('.');
            if (nameValues == null || nameValues.Length != 3)
                return domainName;
            var definitions = new System.Collections.Generic.List<string>(nameValues);
            // Always 1 here because Length is 3, so only the first label is dropped.
            int startRange = (nameValues.Length) - 2;
            definitions.RemoveRange(0, startRange);
            return (definitions[0] + "." + definitions[1]);
        }
        #endregion
    }
}
