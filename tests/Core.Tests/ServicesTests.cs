/*
 * Exercises the Core services through the dependency container after the app has been started once
 * as the host does, by way of Started.Resolve, which starts the app on first use. Each test
 * resolves one service, drives it (navigation, dialogs, encryption, connectivity, analytics,
 * logging, device wrappers, contacts, preferences) and checks what reaches the phone through
 * PlatformStub and PhoneStandIn, or what the service hands back. The container, the app and the
 * phone are shared by every test in the assembly, and tests run one at a time, so tests that
 * change phone state restore it in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BrariNor.Xamarin.Core;
using BrariNor.Xamarin.Core.Alert;
using BrariNor.Xamarin.Core.Analytics;
using BrariNor.Xamarin.Core.BYPlatformServices;
using BrariNor.Xamarin.Core.ContactServices;
using BrariNor.Xamarin.Core.DataPreferences;
using BrariNor.Xamarin.Core.DependencyInjection;
using BrariNor.Xamarin.Core.Essentails;
using BrariNor.Xamarin.Core.Helpers.Interfaces;
using BrariNor.Xamarin.Core.Navigation;
using BrariNor.Xamarin.Core.Network;
using BrariNor.Xamarin.Core.Security;
using BrariNor.Xamarin.Core.View.ViewComponents;
using BrariNor.Xamarin.Core.ViewModel;
using BrariNor.Xamarin.Core.ViewModel.Registration;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Stub;
using Xunit;
using IPreferences = BrariNor.Xamarin.Core.Essentails.IPreferences;

namespace BrariNor.Core.Tests
{
    public class ServicesTests
    {
        /// <summary>
        /// Goes through Started.Resolve, so whichever test runs first still finds the app started
        /// and the container built.
        /// </summary>
        static T R<T>() where T : class => Started.Resolve<T>();

        class Screen : PlatformBaseViewModel
        {
            readonly string name;
            readonly List<string> log;
            public Screen(string name, List<string> log) { this.name = name; this.log = log; }
            public override void NavigatedTo(object parameter = null) => log.Add($"{name} to {parameter}");
            public override void NavigatedFrom() => log.Add($"{name} from");
            public override void PopTo(object parameter = null) => log.Add($"{name} back {parameter}");
        }

        [Fact]
        public async Task NavigationMovesThePagesAndCallsTheScreenHooks()
        {
            var log = new List<string>();
            Page P(string name) => new ContentPage { Title = name, BindingContext = new Screen(name, log) };
            string Stack() => string.Join(",", PlatformCore.Navigation.Navigation.NavigationStack.Select(p => p.Title));
            // Built anew, as at a start: another test's push may still hold the service's repeat-tap guard.
            Started.App();
            IocHelper.BuildServiceProvider();
            var nav = R<INavigationService>();

            // Starting from a cleared stack with A gives A's NavigatedTo the parameter "start".
            await nav.ClearNavigationAndInsertPage(P("A"), "start");
            Assert.Equal("A", Stack());
            await nav.PushAsync(P("B"), 1);
            await nav.PushAsync(P("C"), 2);
            await nav.PushAsync(P("D"));
            // Popping D from A,B,C,D calls D's NavigatedFrom, then PopTo with "r" on C, the page
            // now on top.
            await nav.PopAsync(true, "r");
            Assert.Equal("A,B,C", Stack());
            await nav.PushAsync(P("E"));
            // PopWithLevelAsync(2) takes two pages off A,B,C,E and leaves A,B: E gets
            // NavigatedFrom, B gets PopTo with "x", and C gets no hook at all, as the expected log
            // shows.
            await nav.PopWithLevelAsync(2, true, "x");
            Assert.Equal("A,B", Stack());
            await nav.PushAsync(P("F"));
            // The page beneath the top one (B under F) is removed without any hook call; the log
            // has no entry for B here.
            nav.RemovePreviousPage();
            Assert.Equal("A,F", Stack());
            // PopToRootAsync from A,F calls only A's PopTo, with no parameter ("A back "); F gets
            // no NavigatedFrom, as the log shows.
            await nav.PopToRootAsync();
            Assert.Equal("A", Stack());
            Assert.Equal(new[] { "A to start", "B to 1", "C to 2", "D to ", "D from", "C back r", "E to ",
                "E from", "B back x", "F to ", "A back " }, log);
        }

        [Fact]
        public async Task AlertsAndActionSheetsReachThePhoneAndReturnTheAnswer()
        {
            Started.App();
            // Dialogs are cleared first so that each OpenDialogs.Single() below finds only the
            // dialog this test opened.
            PlatformStub.ClearDialogs();
            var display = R<IDisplayService>();

            // The task is kept unawaited and awaited only after Choose picks a button, which is
            // what answers the dialog here.
            var sure = display.DisplayAlert("Delete", "Sure?", "Yes", "No");
            Assert.Equal(new[] { "Yes", "No" }, PlatformStub.OpenDialogs.Single().Buttons);
            PlatformStub.Choose("Yes");
            Assert.True(await sure);

            // The action sheet lists its choices first and the cancel text last, as the expected
            // Buttons order shows.
            var pick = display.DisplayActionSheet("Pick", "Cancel", "One", "Two");
            Assert.Equal(new[] { "One", "Two", "Cancel" }, PlatformStub.OpenDialogs.Single().Buttons);
            PlatformStub.Choose("Two");
            Assert.Equal("Two", await pick);

            // AlertService fills in its defaults for the texts left out.
            var leave = R<IAlertService>().ShowYesOrNoAlert(Message: "Leave?");
            var dialog = PlatformStub.OpenDialogs.Single();
            Assert.Equal(("Alert", "Leave?"), (dialog.Title, dialog.Message));
            Assert.Equal(new[] { "Ok", "Cancel" }, dialog.Buttons);
            PlatformStub.Choose("Cancel");
            Assert.False(await leave);
            // The result of ShowAlert is not awaited; choosing "Ok" answers the dialog before the
            // test ends.
            R<IAlertService>().ShowAlert(Message: "Saved");
            Assert.Equal(new[] { "Ok" }, PlatformStub.OpenDialogs.Single().Buttons);
            PlatformStub.Choose("Ok");
        }

        // PopUpWithEntry shows and hides through its bindings in RegistrationTests (the 'Other' environment).
        [Fact]
        public void LoadingViewSpinsWhileTheViewModelIsBusy()
        {
            Started.App();
            // The view model is built by hand from services in the container; only its IsBusy is
            // used here.
            var vm = new RegistrationViewModel(PlatformCore.Navigation, R<IBYPlatformServices>(), R<INetworkService>(),
                R<INativeHelpers>(), R<INavigationService>(), R<IDisplayService>());
            // FindByName finds the indicator named "aci" in the component; with the view model as
            // BindingContext its IsRunning follows IsBusy through the binding, checked on the way
            // up and on the way down.
            var spinner = new LoadingViewComponent { BindingContext = vm }.FindByName<ActivityIndicator>("aci");

            Assert.False(spinner.IsRunning);
            vm.IsBusy = true;
            Assert.True(spinner.IsRunning);
            vm.IsBusy = false;
            Assert.False(spinner.IsRunning);
        }

        [Fact]
        public async Task EncryptThenDecryptGivesTheTextBack()
        {
            var security = R<ISecurityService>();
            // The text holds a non-ASCII letter, so the round trip also covers the text encoding.
            var cipher = await security.Encrypt("Grüezi, 1234");
            Assert.NotEqual("Grüezi, 1234", cipher);
            Assert.Equal("Grüezi, 1234", await security.Decrypt(cipher));
        }

        [Fact]
        public async Task DecryptOfWrongInputGivesNoText()
        {
            var security = R<ISecurityService>();
            // Encrypting once first makes the failures below come from the input and not from a
            // missing device secret.
            await security.Encrypt("makes sure the device secret exists");
            // The two failing inputs give different results: text that is not base64 gives an
            // empty string, an empty input gives null.
            Assert.Equal(string.Empty, await security.Decrypt("not base64!"));
            Assert.Null(await security.Decrypt(string.Empty));
        }

        [Fact]
        public void NetworkFollowsTheDeviceConnectivity()
        {
            var network = R<INetworkService>();
            var seen = new List<bool>();
            // Each SetNetwork raises ConnectivityChanged with the new IsConnected value, so seen
            // gets one entry per call.
            network.ConnectivityChanged += (sender, connected) => seen.Add(connected);
            try
            {
                PhoneStandIn.SetNetwork(NetworkAccess.None);
                Assert.False(network.IsConnected);
                // Constrained internet on cellular counts as not connected, like no access at all.
                PhoneStandIn.SetNetwork(NetworkAccess.ConstrainedInternet, ConnectionProfile.Cellular);
                Assert.False(network.IsConnected);
                PhoneStandIn.SetNetwork(NetworkAccess.Internet, ConnectionProfile.WiFi);
                Assert.True(network.IsConnected);
                Assert.Equal(new[] { false, false, true }, seen);
            }
            finally
            {
                // The network is put back to Internet on WiFi so later tests are not left offline.
                PhoneStandIn.SetNetwork(NetworkAccess.Internet, ConnectionProfile.WiFi);
            }
        }

        [Fact]
        public void AnalyticsGoToEveryProviderTheAppHandsIn()
        {
            var analytics = R<IAnalyticsFactory>();
            // The two providers are the FirstAnalytics and SecondAnalytics singletons that
            // Started.App registers; being shared with earlier tests, their recorded calls are
            // cleared first.
            var providers = IocHelper.GetAllInstance<ILogAnalytics>().Cast<RecordingAnalytics>().ToList();
            providers.ForEach(p => p.Calls.Clear());

            analytics.SetupAnalytics();
            analytics.TrackScreen("Home");
            // The category "OrdersViewModel" reaches the providers as "Orders", so the factory
            // drops the trailing "ViewModel" before forwarding.
            analytics.LogEvent("OrdersViewModel", "Open", "Tap");
            analytics.LogException(new Exception("boom"));
            // RecordingAnalytics records only the dictionary's keys, hence "user user" for the
            // single key "user".
            analytics.LogUserDetails(new Dictionary<string, string> { ["user"] = "u1" });

            Assert.Equal(2, providers.Count);
            foreach (var provider in providers)
                Assert.Equal(new[] { "setup", "screen Home", "event Orders Open Tap", "exception boom", "user user" }, provider.Calls);
        }

        [Fact]
        public void LogWriterWrapperForwardsToThePlatformLogWriter()
        {
            var log = R<ILogWriterWrapper>();
            log.WriteLog("job done");
            log.WriteConsole("on the console");
            log.WriteError("plain error");
            log.WriteError(new InvalidOperationException("thrown"));
            // Phone.Log is filled by the log writer that Phone.Start sets on PlatformCore; it
            // prefixes errors with "error: " and keeps only an exception's message. Only the last
            // four lines are compared because the log is shared by all tests.
            Assert.Equal(new[] { "job done", "on the console", "error: plain error", "error: thrown" }, Phone.Log.TakeLast(4));
        }

        [Fact]
        public async Task DeviceWrappersReachThePhone()
        {
            var essentials = R<IEssentialsService>();
            Assert.Equal(("Android", "1.0.0", "com.brarinor.app", "BrariNor"),
                (essentials.Platform, essentials.BuildVersion, essentials.PackageName, essentials.AppName));
            // Each wrapper is checked against what PhoneStandIn recorded, and Reset in finally
            // keeps those values and the flashlight state from carrying over to other tests.
            try
            {
                await R<IBrowser>().OpenAsync("https://example.org/help");
                Assert.Equal("https://example.org/help", PhoneStandIn.LastOpenedUri);
                // Opening a map for a latitude and longitude gives a "geo:" URI; only its scheme
                // is checked.
                await R<IMap>().OpenAsync(47.5, 8.5);
                Assert.StartsWith("geo:", PhoneStandIn.LastOpenedUri);
                await R<IClipboard>().SetTextAsync("copied");
                Assert.Equal("copied", await R<IClipboard>().GetTextAsync());
                await R<IFlashlight>().TurnOnAsync();
                Assert.True(PhoneStandIn.FlashlightOn);
                R<IVibration>().Vibrate(250);
                Assert.Equal(TimeSpan.FromMilliseconds(250), PhoneStandIn.LastVibration);
                await R<IShare>().RequestAsync("shared text");
                Assert.Equal("shared text", PhoneStandIn.LastShared);
                await R<ITextToSpeech>().SpeakAsync("hello", default);
                Assert.Equal("hello", PhoneStandIn.LastSpoken);
                R<IAccelerometer>().Start(SensorSpeed.UI);
                Assert.True(R<IAccelerometer>().IsMonitoring);
                Assert.Equal(PhoneStandIn.Location.Latitude, (await R<IGeolocation>().GetLocationAsync()).Latitude);
                Assert.Equal(1080, R<IDeviceDisplay>().MainDisplayInfo.Width);
                Assert.Equal(0.8, R<IBattery>().ChargeLevel);
                // The app data directory lies under Phone.Folder because Phone.Start points the
                // phone's folders into it.
                Assert.StartsWith(Phone.Folder, R<IFileSystem>().AppDataDirectory);
                Assert.Equal("1.0.0", R<IVersionTracking>().CurrentVersion);
                Assert.True(R<IMainThread>().IsMainThread);
            }
            finally
            {
                PhoneStandIn.Reset();
            }

            var native = R<INativeHelpers>();
            // The language is compared with the current UI culture's name, so the test holds
            // whatever culture the machine runs.
            Assert.Equal(System.Globalization.CultureInfo.CurrentUICulture.Name, native.GetDeviceLanguage());
            Assert.Contains("Android 11", await native.GetDeviceUserAgent());
        }

        [Fact]
        public async Task ContactsOpenTheDialerSmsAndMailWithTheGivenValues()
        {
            var contacts = R<IContactService>();
            try
            {
                // Each call is checked by what PhoneStandIn recorded last: the dialed number, the
                // SMS body and its single recipient, then the mail's subject, body, To and Cc.
                contacts.PlaceCall("+41 44 555 01 00");
                Assert.Equal("+41 44 555 01 00", PhoneStandIn.LastDialedNumber);
                await contacts.SendSMS("On my way", "+41 79 555 01 01");
                Assert.Equal(("On my way", "+41 79 555 01 01"), (PhoneStandIn.LastSms.Body, PhoneStandIn.LastSms.Recipients.Single()));
                await contacts.SendEmail("Order", "Shipped", new List<string> { "to@demo.example" }, new List<string> { "cc@demo.example" });
                var mail = PhoneStandIn.LastEmail;
                Assert.Equal(("Order", "Shipped", "to@demo.example", "cc@demo.example"), (mail.Subject, mail.Body, mail.To.Single(), mail.Cc.Single()));
            }
            finally
            {
                // Reset clears the recorded dial, SMS and mail so other tests start without them.
                PhoneStandIn.Reset();
            }
        }

        [Fact]
        public async Task PreferencesStorePlainEncryptedAndSecureValues()
        {
            var prefs = R<IPrefrencesService>();
            var changed = new List<string>();
            // ValueChanged carries the key once per Set and per RemoveKeyFromPrefs; the
            // secure-storage calls add nothing, as the expected list shows.
            prefs.ValueChanged += (sender, key) => changed.Add(key);
            var when = new DateTime(2026, 1, 2, 3, 4, 5, DateTimeKind.Utc);

            prefs.Set("t.name", "Anna");
            prefs.Set("t.count", 3);
            prefs.Set("t.on", true);
            prefs.Set("t.when", when);
            // The third argument stores the value encrypted: the raw IPreferences gives something
            // other than the text, while prefs.Get with the same flag decrypts it.
            prefs.Set("t.pin", "pin 1234", true);
            Assert.Equal(("Anna", 3, true, when), (prefs.Get("t.name", ""), prefs.Get("t.count", 0), prefs.Get("t.on", false), prefs.Get("t.when", DateTime.MinValue)));
            Assert.NotEqual("pin 1234", R<IPreferences>().Get("t.pin", ""));
            Assert.Equal("pin 1234", prefs.Get("t.pin", "", true));
            // A missing key gives the default even when decryption is asked for.
            Assert.Equal("none", prefs.Get("t.missing", "none", true));

            await prefs.SetSecureAsync("t.token", "abc");
            Assert.Equal("abc", await prefs.GetSecureAsync("t.token"));
            prefs.RemoveKeyFromSecureStorage("t.token");
            // After removal GetSecureAsync gives null, not an empty string.
            Assert.Null(await prefs.GetSecureAsync("t.token"));
            prefs.RemoveKeyFromPrefs("t.name");
            Assert.Equal("gone", prefs.Get("t.name", "gone"));
            Assert.Equal(new[] { "t.name", "t.count", "t.on", "t.when", "t.pin", "t.name" }, changed);
        }
    }
}
