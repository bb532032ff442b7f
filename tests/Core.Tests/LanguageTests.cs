using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using BrariNor.Xamarin.Core;
using BrariNor.Xamarin.Core.BYPlatformServices;
using BrariNor.Xamarin.Core.DatabaseServices;
using BrariNor.Xamarin.Core.DependencyInjection;
using BrariNor.Xamarin.Core.Helpers.Interfaces;
using BrariNor.Xamarin.Core.Localization;
using BrariNor.Xamarin.Core.Model.LangPack;
using BrariNor.Xamarin.Core.View.Pages;
using BrariNor.Xamarin.PlatformSpecificHelpers;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Stub;
using Xunit;

namespace BrariNor.Core.Tests
{
    /// <summary>Language packs, labels and strings against the stand-in server, each test on a fresh phone.</summary>
    public class LanguageTests : IClassFixture<CpsServerFixture>, IDisposable
    {
        readonly CpsServerFixture server;
        /// <summary>
        /// Set by the field initializer before the constructor body changes the culture, so Dispose
        /// can restore the original.
        /// </summary>
        readonly CultureInfo culture = CultureInfo.CurrentUICulture;

        public LanguageTests(CpsServerFixture server)
        {
            this.server = server;
            Started.App();
            var folder = Path.Combine(Phone.Folder, Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("BRARINOR_PHONE_DIR", folder);
            // On Linux, .NET takes LocalApplicationData from XDG_DATA_HOME, so each test's
            // database and files land in its own appdata folder.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Directory.CreateDirectory(Path.Combine(folder, "appdata")).FullName);
            SetCulture("de-CH");
            PhoneStandIn.Restart();
            PlatformStub.ClearDialogs();
            Constants.BASE_URL = server.BaseUrl;
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("BRARINOR_PHONE_DIR", Phone.Folder);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Phone.Folder, "appdata"));
            PhoneStandIn.Reset();
            SetCulture(culture.Name);
            // The strings go back to the app's own (no server here), and the services to the shared phone.
            Constants.BASE_URL = "http://127.0.0.1:9/";
            PlatformCore.Initialize("TEST");
        }

        /// <summary>
        /// Sets both the current thread and the default for new threads, so work run on other
        /// threads also sees the chosen culture.
        /// </summary>
        static void SetCulture(string name) =>
            CultureInfo.DefaultThreadCurrentUICulture = CultureInfo.CurrentUICulture = new CultureInfo(name);

        static T Get<T>() where T : class => IocHelper.Resolve<T>();

        /// <summary>
        /// The server's middleware adds to Requests from request threads, hence the lock. Entries
        /// read like "GET langs/demo-de".
        /// </summary>
        int Count(string request) { lock (server.Requests) return server.Requests.Count(r => r == request); }

        async Task<IBYPlatformServices> RegisterDemo(string lang)
        {
            PlatformCore.Initialize("TEST");
            var services = Get<IBYPlatformServices>();
            services.CustomerKey = "demo";
            // Registration must succeed, because the label and locale checks that follow depend on
            // what it stores.
            Assert.True((await services.PerformRegistration(lang)).Success);
            return services;
        }

        static async Task<string> Label(string name) =>
            (await Get<IBYPlatformServices>().GetAppLabels()).Single(l => l.Name == name).Value;

        [Fact]
        public async Task NewLanguageReplacesTheStoredLabels()
        {
            var services = await RegisterDemo("en-US");
            Assert.Equal("Welcome to Demo", await Label("Home_Title"));

            // CheckForNewLang returns true when it fetches and stores de-DE. The title turns
            // German, the table holds 3 labels and CpsLocaleId becomes demo-de.
            Assert.True(await services.CheckForNewLang("de-DE"));
            Assert.Equal("Willkommen bei Demo", await Label("Home_Title"));
            Assert.Equal(3, (await Get<IDatabaseService>().GetAllAsync<AppLabels>()).Count);
            Assert.Equal("demo-de", services.CpsLocaleId);

            var fetched = Count("GET langs/demo-de");
            // Asking again for the same language returns false and sends no new request for
            // langs/demo-de.
            Assert.False(await services.CheckForNewLang("de-DE"));
            Assert.Equal(fetched, Count("GET langs/demo-de"));
        }

        [Fact]
        public async Task LabelsComeFromTheServerWhenTheTableIsEmpty()
        {
            await RegisterDemo("de-DE");
            // With AppLabels emptied, the next label read goes to the server, so the langs/demo-en
            // count rises by exactly one.
            await Get<IDatabaseService>().DeleteAllAsync<AppLabels>();
            var fetched = Count("GET langs/demo-en");

            // With no language asked for, the server answers with the customer's first language.
            Assert.Equal("Welcome to Demo", await Label("Home_Title"));
            Assert.Equal(fetched + 1, Count("GET langs/demo-en"));
        }

        [Fact]
        public void ServerStringsOverlayTheAppsOwnInCodeAndXaml()
        {
            server.Edit(data => data["registrationLabels"]["de"].AsArray().Add(new JsonObject { ["name"] = "Customer_Key_Mandatory", ["value"] = "Bitte Firmenschlüssel eingeben" }));
            server.Edit(data => data["registrationLabels"]["de"].AsArray().Add(new JsonObject { ["name"] = "New_Key", ["value"] = "neu" }));

            // Initialised after both edits, so the German strings from the server include the two
            // added entries.
            PlatformCore.Initialize("TEST");

            Assert.Equal("Registrieren", PlatformResources.GetResource("Register"));
            Assert.Equal("Firmenschlüssel", "Customer_Key".Rx());
            Assert.Equal("SUBMIT", "Submit".Rx());
            // "Submit" keeps the app's own "SUBMIT". "New_Key", which only the server sends, reads
            // as an empty string.
            Assert.Equal(string.Empty, "New_Key".Rx());
            var page = new RegistrationPage(new ContentPage());
            // The XAML page shows the server's Customer_Key_Mandatory text added by the first
            // edit.
            Assert.Equal("Bitte Firmenschlüssel eingeben", page.FindByName<Label>("MandatoryLabel").Text);
        }

        [Fact]
        public async Task OfflineStringsStayTheAppsOwnAfterAnAlert()
        {
            PlatformCore.Initialize("TEST");
            // With no network, Init opens a "No Network Connection" alert with a single "Ok"
            // button. The task is awaited only after "Ok" is chosen, and "Register" then keeps its
            // English text.
            PhoneStandIn.SetNetwork(NetworkAccess.None);

            var init = PlatformResources.Init();
            Assert.Equal(("No Network Connection", "Ok"), (PlatformStub.OpenDialogs.Single().Message, PlatformStub.OpenDialogs.Single().Buttons.Single()));
            PlatformStub.Choose("Ok");
            await init;
            Assert.Equal("Register", "Register".Rx());
        }

        [Fact]
        public async Task ClearAllCookiesEmptiesTheWebViewAndBrowserCookies()
        {
            await RegisterDemo("en-US");
            // Cast to the concrete helpers to reach the web view jar (Cookies) and the browser jar
            // (BrowserCookies). ClearAllCookies must empty both.
            var cookies = (PlatformSpecificHelpersImplementation)CrossPlatformSpecificHelpers.Current;
            cookies.Cookies.Add(new Cookie("session", "1", "/", "demo.example"));
            cookies.BrowserCookies.Add(new Cookie("sso", "2", "/", "idp.example"));

            Get<INativeHelpers>().ClearAllCookies();

            Assert.Equal((0, 0), (cookies.Cookies.Count, cookies.BrowserCookies.Count));
        }
    }
}
