/*
 * Boots the core library at app start. Initialize stores the product id, registers the services,
 * API clients, managers, helpers and device-capability classes with IocHelper, builds the provider
 * and initializes the platform helpers. It then resolves the platform services and blocks on one
 * of two paths. With no registration data loaded, it records the app version and loads
 * PlatformResources; otherwise it runs CheckForAppUpdate, which refreshes the CPS configuration
 * when the running version differs from the stored one. ApiManager is resolved only after that, so
 * it stays null until Initialize returns.
 */
using System;
using System.Threading.Tasks;
using Peldavik.Xamarin.Core.ApiService.ClientApis.CPSTimeApi;
using Peldavik.Xamarin.Core.ApiService.ClientApis.LangApi;
using Peldavik.Xamarin.Core.ApiService.ClientApis.RegistrationApi;
using Peldavik.Xamarin.Core.ApiService.RestServices;
using Peldavik.Xamarin.Core.DataManager;
using Peldavik.Xamarin.Core.DataManager.Interfaces;
using Peldavik.Xamarin.Core.DatabaseServices;
using Peldavik.Xamarin.Core.DataPreferences;
using Peldavik.Xamarin.Core.DependencyInjection;
using Peldavik.Xamarin.Core.Essentails;
using Peldavik.Xamarin.Core.Helpers;
using Peldavik.Xamarin.Core.Helpers.Interfaces;
using Peldavik.Xamarin.Core.PELDAVIKPlatformServices;
using Peldavik.Xamarin.Core.Navigation;
using Peldavik.Xamarin.Core.Network;
using Peldavik.Xamarin.Core.Security;
using PlatformSpecificHelpers;
using Xamarin.Forms;

using Peldavik.Xamarin.Core.ContactServices;
using Peldavik.Xamarin.Core.Analytics;
using Peldavik.Xamarin.Core.Localization;

namespace Peldavik.Xamarin.Core
{
    public static class PlatformCore
    {
        //// This cross application repository is to access available functionalities
        public static IApiManager ApiManager { get; set; }
        /// <summary>
        /// Set from Initialize's argument before any service is registered or resolved.
        /// </summary>
        public static string productId { get; set; }

        /// <summary>
        /// Not assigned in this class. CheckForAppUpdate's catch block writes through it, so it has
        /// to be set before Initialize reaches the update path.
        /// </summary>
        public static ILogWriter LogWriter { get; set; }

        //// This item should be address to use when attched to a page from any class
        public readonly static NavigationPage Navigation = new NavigationPage();

        #region Initialization Code
        // To used to intialize and build the class only once
        public static void Initialize(string ProductId)
        {
            /// product Id
            productId = ProductId;

            #region Register Services
            // Register all services with the IOC dependency container
            #region Services
            IocHelper.RegisterSingleton<IDatabaseService, DatabaseService>();
            IocHelper.RegisterSingleton<IPrefrencesService, PrefrencesService>();
            // The class has the same name as its namespace, which is imported above, so it is
            // written namespace-qualified here, as on the PELDAVIKPlatformServices line below.
            IocHelper.RegisterSingleton<IContactService, ContactServices.ContactServices>();
            IocHelper.RegisterSingleton<INetworkService, NetworkService>();
            IocHelper.RegisterSingleton<ISecurityService, SecurityService>();
            #endregion

            #region Api Calls

            IocHelper.RegisterSingleton<ICpsTimeApi, CpsTimeApi>();
            IocHelper.RegisterSingleton<IRegistrationApi, RegistrationAPI>();
            IocHelper.RegisterSingleton<ILangApi, LangApi>();
            #endregion

            #region Manager

            IocHelper.RegisterSingleton<IJDAPlatformServices, PELDAVIKPlatformServices.PELDAVIKPlatformServices>();
            IocHelper.RegisterSingleton<IRegistrationDataAccess, RegistrationDataAccess>();
            #endregion

            #region Restservices

            IocHelper.RegisterSingleton<IApiManager, ApiManager>();
            // Fully qualified so the name binds to this library's handler class.
            IocHelper.RegisterSingleton<IHttpClientHandler, Peldavik.Xamarin.Core.ApiService.RestServices.HttpClientHandler>();

            #endregion

            #region Helpers
            IocHelper.RegisterSingleton<IEssentialsService,EssentialsService>();
            IocHelper.RegisterSingleton<INativeHelpers, NativeHelpers>();
            IocHelper.RegisterSingleton<INavigationService, NavigationService>();
            IocHelper.RegisterSingleton<IDisplayService, DisplayService>();
            IocHelper.RegisterSingleton<ILogWriterWrapper, LogWriterWrapper>();

            #endregion Helpers

            #region Tools

            IocHelper.RegisterSingleton<IAnalyticsFactory, AnalyticsFactory>();
            #endregion

            #endregion

            #region Composition layer for Essentails

            // Each device-capability interface is paired with a class in the Essentails namespace,
            // registered the same way as the services above.
            IocHelper.RegisterSingleton<IAccelerometer, Essentails.AccelerometerImplementation>();
            IocHelper.RegisterSingleton<IAppInfo, Essentails.AppInfoImplementation>();
            IocHelper.RegisterSingleton<IBarometer, Essentails.BarometerImplementation>();
            IocHelper.RegisterSingleton<IBattery, Essentails.BatteryImplementation>();
            IocHelper.RegisterSingleton<IBrowser, Essentails.BrowserImplementation>();
            IocHelper.RegisterSingleton<IClipboard, Essentails.ClipboardImplementation>();
            IocHelper.RegisterSingleton<ICompass, Essentails.CompassImplementation>();
            IocHelper.RegisterSingleton<IConnectivity, Essentails.ConnectivityImplementation>();
            IocHelper.RegisterSingleton<IDeviceDisplay, Essentails.DeviceDisplayImplementation>();
            IocHelper.RegisterSingleton<IDeviceInfo, Essentails.DeviceInfoImplementation>();
            IocHelper.RegisterSingleton<IEmail, Essentails.EmailImplementation>();
            IocHelper.RegisterSingleton<IFileSystem, Essentails.FileSystemImplementation>();
            IocHelper.RegisterSingleton<IFlashlight, Essentails.FlashlightImplementation>();
            IocHelper.RegisterSingleton<IGeocoding, Essentails.GeocodingImplementation>();
            IocHelper.RegisterSingleton<IGeolocation, Essentails.GeolocationImplementation>();
            IocHelper.RegisterSingleton<IGyroscope, Essentails.GyroscopeImplementation>();
            IocHelper.RegisterSingleton<ILauncher, Essentails.LauncherImplementation>();
            IocHelper.RegisterSingleton<IMagnetometer, Essentails.MagnetometerImplementation>();
            IocHelper.RegisterSingleton<IMainThread, Essentails.MainThreadImplementation>();
            IocHelper.RegisterSingleton<IMap, Essentails.MapImplementation>();
            IocHelper.RegisterSingleton<IOrientationSensor, Essentails.OrientationSensorImplementation>();
            IocHelper.RegisterSingleton<IPhoneDialer, Essentails.PhoneDialerImplementation>();
            IocHelper.RegisterSingleton<IPreferences, Essentails.PreferencesImplementation>();
            IocHelper.RegisterSingleton<ISecureStorage, Essentails.SecureStorageImplementation>();
            IocHelper.RegisterSingleton<IShare, Essentails.ShareImplementation>();
            IocHelper.RegisterSingleton<ISms, Essentails.SmsImplementation>();
            IocHelper.RegisterSingleton<ITextToSpeech, Essentails.TextToSpeechImplementation>();
            IocHelper.RegisterSingleton<IVersionTracking, Essentails.VersionTrackingImplementation>();
            IocHelper.RegisterSingleton<IVibration, Essentails.VibrationImplementation>();
            #endregion

            #region Build the registered services
            // Every registration above comes before this build and every Resolve below comes after
            // it, so new registrations belong above this line.
            IocHelper.BuildServiceProvider();
            #endregion

            // This in to initialize the cross platform capability to the device
            CrossPlatformSpecificHelpers.Init();

            var peldaVikPlatformServices = IocHelper.Resolve<IJDAPlatformServices>();


            // Chooses a startup path by whether registration data is already loaded. The branches
            // are exclusive, so a launch either records the version or checks it, never both.
            if (!peldaVikPlatformServices.IsRegistrationDataLoaded)
            {
                // Storing the current version gives CheckForAppUpdate a baseline, so a later
                // launch of a different build sees a mismatch and refreshes.
                IocHelper.Resolve<IPrefrencesService>().Set(Constants.AppVersion, peldaVikPlatformServices.GetAppVersion(), false);

                // Task.Run moves the async work to the thread pool, so its continuations don't
                // need the thread that Task.WaitAll then blocks. This keeps Initialize
                // synchronous.
                var taskLanguageResource = Task.Run(async () =>
                {
                    await PlatformResources.Init();
                });
                // WaitAll rethrows a failure from PlatformResources.Init wrapped in an
                // AggregateException, which leaves Initialize before ApiManager is assigned.
                Task.WaitAll(taskLanguageResource);
            }
            else
            {
                var taskAppUpdate = Task.Run(async () =>
                {
                    await CheckForAppUpdate();
                });
                // CheckForAppUpdate catches exceptions from its body and logs them, so a failed
                // check doesn't stop Initialize here.
                Task.WaitAll(taskAppUpdate);
            }

            // This in to initialize the Rest api's layer of cross platform access to outside information
            ApiManager = IocHelper.Resolve<IApiManager>();
        }

        private static async Task CheckForAppUpdate()
        {
            try
            {
                IPrefrencesService prefs = IocHelper.Resolve<IPrefrencesService>();
                var peldaVikPlatformServices = IocHelper.Resolve<IJDAPlatformServices>();

                // The System.Version constructor throws on strings that aren't dotted numbers,
                // such as "1.2-beta". That lands in the catch below, so no refresh happens and
                // nothing is stored.
                System.Version CurrentAppVersion = new System.Version(peldaVikPlatformServices.GetAppVersion());
                // The default is the current version, so with nothing stored the two match and no
                // refresh runs.
                System.Version StoredAppVersion = new System.Version(prefs.Get<string>(Constants.AppVersion, peldaVikPlatformServices.GetAppVersion(), false));

                // Version equality compares all four components, with unset ones counted as -1.
                // Stored "1.2.0" against current "1.3.0" differs and triggers a refresh. So does
                // "1.2" against "1.2.0", since a Build of -1 is not 0, and so does a downgrade.
                if (CurrentAppVersion != StoredAppVersion)
                {
                    //// If the App has been updated then refresh the data reregister
                    await peldaVikPlatformServices.RefreshCpsConfiguration();
                    // Written only after the refresh completes. If RefreshCpsConfiguration throws,
                    // the old version stays stored and the next launch tries again.
                    prefs.Set(Constants.AppVersion, CurrentAppVersion.ToString(), false);
                }
            }
            catch (Exception ex)
            {
                LogWriter.WriteError(ex);
            }
        }

        #endregion

    }
}
