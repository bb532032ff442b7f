using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using BrariNor.Xamarin.Core;
using BrariNor.Xamarin.Core.AppStart;
using BrariNor.Xamarin.Core.BYPlatformServices;
using BrariNor.Xamarin.Core.DatabaseServices;
using BrariNor.Xamarin.Core.DataPreferences;
using BrariNor.Xamarin.Core.DependencyInjection;
using BrariNor.Xamarin.Core.Localization;
using BrariNor.Xamarin.Core.Model.LangPack;
using BrariNor.Xamarin.Core.Security;
using BrariNor.Xamarin.Core.View.Pages;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Stub;
using Xunit;
using static BrariNor.Core.Tests.Phone;

namespace BrariNor.Core.Tests
{
    /// <summary>Registration from the host's start: the page, its view model and the services against the stand-in server.</summary>
    public class RegistrationTests : IClassFixture<CpsServerFixture>, IDisposable
    {
        readonly CpsServerFixture server;
        /// <summary>
        /// The page that registration moves on to after success; tests wait for CurrentPage to
        /// become this instance.
        /// </summary>
        readonly ContentPage next = new ContentPage { Title = "Next" };
        /// <summary>
        /// Captured before the constructor overwrites BASE_URL, so Dispose can restore it.
        /// </summary>
        readonly string baseUrl = Constants.BASE_URL;
        RegistrationPage page;

        public RegistrationTests(CpsServerFixture server)
        {
            this.server = server;
            Phone.Start();
            // A fresh phone for each test: its own storage and database folder, an English device.
            var folder = Path.Combine(Phone.Folder, Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("BRARINOR_PHONE_DIR", folder);
            // CreateDirectory makes the appdata folder if it is missing and returns it, so the
            // variable points at a folder that exists.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Directory.CreateDirectory(Path.Combine(folder, "appdata")).FullName);
            // Both the default for new threads and the current thread are set, because assertions
            // compare English strings produced by continuations that may run on other threads.
            CultureInfo.DefaultThreadCurrentUICulture = CultureInfo.CurrentUICulture = new CultureInfo("en-US");
            PhoneStandIn.Reset();
            PlatformStub.ClearDialogs();
            Peldavik.Xamarin.Database.Sqlite.SQLite.Initialize();
            Constants.BASE_URL = server.BaseUrl;
            // The fixture is shared by every test in the class, so its data is reset for each
            // test, which undoes Edit calls made by earlier tests.
            server.ResetData();
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("BRARINOR_PHONE_DIR", Phone.Folder);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Phone.Folder, "appdata"));
            PhoneStandIn.Reset();
            // The services go back to the shared phone, away from this test's server.
            Constants.BASE_URL = baseUrl;
            // BASE_URL is restored before this call, so the services built under "TEST" use the
            // shared URL and not this test's server.
            PlatformCore.Initialize("TEST");
        }

        /// <summary>Starts the app as the host does and shows the Registration page.</summary>
        void Start(Action beforeThePage = null)
        {
            PhoneStandIn.Restart();
            PlatformCore.Initialize("BRARINOR_HOST");
            var app = new ByApplication();
            app.MainPage = PlatformCore.Navigation;
            PlatformStub.LoadApplication(app);
            // Runs after the app is loaded but before the page is built, so any state set here,
            // such as the MDM flags, is what the page sees when it is constructed.
            beforeThePage?.Invoke();
            page = new RegistrationPage(next);
            // Wait blocks until the push finishes, so the loop below sees the final stack and can
            // leave this page as the only one in it.
            PlatformCore.Navigation.PushAsync(page).Wait();
            foreach (var old in PlatformCore.Navigation.Navigation.NavigationStack.Where(p => p != page).ToList())
                PlatformCore.Navigation.Navigation.RemovePage(old);
        }

        void Register(string key)
        {
            page.FindByName<Entry>("CustomerKeyEntry").Text = key;
            Tap(page.FindByName<Button>("RegisterButton"));
        }

        /// <summary>
        /// Raises Clicked the way a tap would, with no native renderer involved.
        /// </summary>
        static void Tap(Button button) => ((IButtonController)button).SendClicked();

        static T Get<T>() where T : class => IocHelper.Resolve<T>();

        /// <summary>
        /// Counts only exact matches, under a lock on the shared request list.
        /// </summary>
        int Count(string request) { lock (server.Requests) return server.Requests.Count(r => r == request); }

        async Task RegisterDemo()
        {
            Start();
            // The padded lower-case key still ends up as CustomerKey "DEMO", as the next test
            // asserts.
            Register(" demo ");
            await Until(() => PlatformCore.Navigation.CurrentPage == next);
        }

        [Fact]
        public async Task KnownKeyStoresTheConfigurationLabelsAndStringsAndGoesOn()
        {
            await RegisterDemo();

            var stored = Get<IPrefrencesService>().Get(Constants.REGISTRATION_DATA, string.Empty);
            // The stored preference is encrypted: its raw text lacks the company name, and only
            // the decrypted text contains it.
            Assert.DoesNotContain("Demo Ltd", stored);
            Assert.Contains("Demo Ltd", await Get<ISecurityService>().Decrypt(stored));
            var labels = await Get<IDatabaseService>().GetAllAsync<AppLabels>();
            Assert.Contains(labels, l => l.Name == "Home_Title" && l.Value == "Welcome to Demo");
            Assert.Equal("Register now", PlatformResources.GetResource("Register"));
            var services = Get<IBYPlatformServices>();
            Assert.True(services.IsRegistrationDataLoaded);
            Assert.Equal("DEMO", services.CustomerKey);
            Assert.Equal("#1565C0", services.AppTheme.PrimaryColor);
            Assert.Equal("+1 555 0100", services.SupportContact);
            Assert.Equal(server.BaseUrl + "demo/api/", services.ApiBaseUrl);
            Assert.Equal("History", services.Features.Single().FeatureName);
            Assert.Equal(server.BaseUrl + "authorize", services.AuthConfiguration.AuthorizeUri);
        }

        /// <summary>A phone whose secure storage answers a moment after it is asked.</summary>
        class SlowSecurity : ISecurityService
        {
            /// <summary>
            /// Resolved when a SlowSecurity is created; every call goes to this instance, and
            /// Decrypt first waits 20 ms.
            /// </summary>
            readonly ISecurityService real = Get<ISecurityService>();
            public async Task<string> Decrypt(string data) { await Task.Delay(20); return await real.Decrypt(data); }
            public Task<string> Encrypt(string data) => real.Encrypt(data);
            public Task<string> PerformAesEncryption(string clearText) => real.PerformAesEncryption(clearText);
            public Task<string> PerformAesDecryption(string cipherText) => real.PerformAesDecryption(cipherText);
        }

        [Fact]
        public async Task StoredConfigurationAndSignInAreReadOnTheFirstGetWhenStorageAnswersLater()
        {
            await RegisterDemo();
            Get<IPrefrencesService>().Set("AuthenticationData", await Get<ISecurityService>().Encrypt("{\"access_token\":\"stored\"}"));

            // ActivatorUtilities takes the other constructor arguments from the provider and uses
            // SlowSecurity for the security parameter. The assertions read the getters right away,
            // with no await, even though decryption finishes later.
            var services = Microsoft.Extensions.DependencyInjection.ActivatorUtilities.CreateInstance<BYPlatformServices>(Get<IServiceProvider>(), new SlowSecurity());

            Assert.Equal(server.BaseUrl + "demo/api/", services.ApiBaseUrl);
            Assert.Equal("stored", services.SAMLData.AccessToken);
        }

        [Fact]
        public async Task EmptyKeyShowsTheMandatoryLabelAndSendsNothing()
        {
            Start();
            // Snapshot of all requests; if the count is equal afterwards, the empty key sent
            // nothing.
            var sent = server.Requests.Count;
            Register("");

            await Until(() => page.FindByName<Label>("MandatoryLabel").IsVisible);
            Assert.Equal("Please Enter Your Company's Key", page.FindByName<Label>("MandatoryLabel").Text);
            Assert.Equal(sent, server.Requests.Count);
        }

        [Fact]
        public async Task UnknownKeyIsToldAndNothingIsStored()
        {
            Start();
            Register("nobody");

            var toast = page.FindByName<Label>("ToastLabel");
            await Until(() => toast.IsVisible);
            Assert.Equal("Some Problem Occured", toast.Text);
            Assert.Same(page, PlatformCore.Navigation.CurrentPage);
            Assert.False(Get<IBYPlatformServices>().IsRegistrationDataLoaded);
            Assert.Equal(string.Empty, Get<IPrefrencesService>().Get(Constants.REGISTRATION_DATA, string.Empty));
        }

        [Fact]
        public async Task NoNetworkShowsTheConnectivityIssue()
        {
            Start();
            // Only validate calls are counted, so other traffic started by Start does not affect
            // the comparison.
            var sent = Count("POST environments/validate");
            PhoneStandIn.SetNetwork(NetworkAccess.None);
            Register("demo");

            var toast = page.FindByName<Label>("ToastLabel");
            await Until(() => toast.IsVisible);
            Assert.Equal("No Network Connection", toast.Text);
            Assert.Equal(sent, Count("POST environments/validate"));
        }

        [Fact]
        public async Task MdmCustomerIsRestrictedOnAFirstRegistration()
        {
            Start();
            Register("secure");

            await Until(() => PlatformStub.OpenDialogs.Count == 1);
            Assert.StartsWith("This application is under MDM control", PlatformStub.OpenDialogs[0].Message);
            // Dismisses the MDM dialog; the test then waits until the loading view is hidden
            // before checking that nothing was loaded.
            PlatformStub.Choose("Ok");
            await Until(() => !page.FindByName<View>("LoadingView").IsVisible);
            Assert.False(Get<IBYPlatformServices>().IsRegistrationDataLoaded);
            Assert.Same(page, PlatformCore.Navigation.CurrentPage);
        }

        [Fact]
        public async Task ManagedDeviceRegistersTheMdmCustomerAtOnceWithTheKeyMasked()
        {
            // With MDM enabled and a key set before the page exists, the page masks the key entry
            // and registers without a tap.
            Start(() =>
            {
                Get<IBYPlatformServices>().MdmEnabled = true;
                Get<IBYPlatformServices>().CustomerKey = "SECURE";
            });

            Assert.True(page.FindByName<Entry>("CustomerKeyEntry").IsPassword);
            await Until(() => PlatformCore.Navigation.CurrentPage == next);
            Assert.True(Get<IBYPlatformServices>().IsRegistrationDataLoaded);
        }

        [Fact]
        public async Task EnvironmentCodeOpensTheChooserAndOtherSetsTheBaseUrl()
        {
            Start();
            // This code is not sent as a key; it opens the environment chooser dialog.
            Register("#09#");

            await Until(() => PlatformStub.OpenDialogs.Count == 1);
            Assert.Contains("Other", PlatformStub.OpenDialogs[0].Buttons);
            PlatformStub.Choose("Other");
            var popup = page.FindByName<View>("OtherPopUp");
            await Until(() => popup.IsVisible);
            // Single also checks that the popup holds exactly one entry; the URL typed there
            // becomes BASE_URL when Save is tapped.
            Descendants(popup).OfType<Entry>().Single().Text = server.BaseUrl + "other/";
            Tap(Descendants(popup).OfType<Button>().Single(b => b.Text == "Save"));

            Assert.Equal(server.BaseUrl + "other/", Constants.BASE_URL);
            Assert.False(popup.IsVisible);
            Assert.Equal(string.Empty, page.FindByName<Entry>("CustomerKeyEntry").Text);
        }

        /// <summary>
        /// Walks LogicalChildren depth first, yielding each parent before its children, so nested
        /// controls in the popup are found.
        /// </summary>
        static IEnumerable<Element> Descendants(Element element) =>
            ((IElementController)element).LogicalChildren.SelectMany(c => new[] { c }.Concat(Descendants(c)));

        [Fact]
        public async Task StartReRegistersWhenTheServerConfigurationIsNewer()
        {
            await RegisterDemo();
            // The edited data makes the server report newer configuration and a new contact. The
            // value is read right after Start, with no wait, so the update finishes inside Start.
            server.Edit(data =>
            {
                var demo = server.Customer(data, "DEMO");
                demo["updated"] = "2026-02-01T00:00:00Z";
                demo["langs"][0]["supportContact"] = "+1 555 0111";
            });

            Start();

            Assert.Equal("+1 555 0111", Get<IBYPlatformServices>().SupportContact);
        }

        [Fact]
        public async Task StartClearsTheRegistrationWhenTheCustomerIsGone()
        {
            await RegisterDemo();
            server.Edit(data =>
            {
                data["customers"].AsArray().Remove(server.Customer(data, "DEMO"));
                // The phone may now register SECURE, another customer with its own sign-in.
                server.Customer(data, "SECURE")["configuration"]["genericConfigurations"]["IS_MDM_ENABLED"] = "false";
            });
            // Counted before Start; one more afterwards shows the language strings were asked for
            // again even though the registration was cleared.
            var stringsLoaded = Count("POST langs/register");

            Start();

            Assert.False(Get<IBYPlatformServices>().IsRegistrationDataLoaded);
            Assert.Equal(string.Empty, Get<IPrefrencesService>().Get(Constants.REGISTRATION_DATA, string.Empty));
            Assert.Equal(stringsLoaded + 1, Count("POST langs/register"));

            // Registering the other customer in the same run: its configuration is the one answered.
            Register("secure");
            await Until(() => PlatformCore.Navigation.CurrentPage == next);
            var services = Get<IBYPlatformServices>();
            Assert.Equal("SECURE", services.CustomerKey);
            Assert.Equal(server.BaseUrl + "secure/api/", services.ApiBaseUrl);
            Assert.Equal("secure-app", services.AuthConfiguration.ClientId);
            Assert.Equal("#2E7D32", services.AppTheme.PrimaryColor);
            Assert.Equal("+1 555 0199", services.SupportContact);
            // Compared in UTC so the result does not depend on the machine's time zone.
            Assert.Equal(new DateTime(2026, 1, 12, 10, 30, 0), services.CpsTimestamp.ToUniversalTime());
        }

        [Fact]
        public async Task StartAfterAnAppUpdateRefreshesAndSavesTheNewVersion()
        {
            await RegisterDemo();
            // An older stored version makes the next start act as though the app was updated.
            Get<IPrefrencesService>().Set(Constants.AppVersion, "0.9.0", false);
            var checks = Count("POST environments/configuration");

            // Only the platform is restarted and initialized, with no page; this alone saves
            // "1.0.0" and sends one more configuration request.
            PhoneStandIn.Restart();
            PlatformCore.Initialize("BRARINOR_HOST");

            Assert.Equal("1.0.0", Get<IPrefrencesService>().Get(Constants.AppVersion, string.Empty, false));
            Assert.Equal(checks + 1, Count("POST environments/configuration"));
        }
    }
}
