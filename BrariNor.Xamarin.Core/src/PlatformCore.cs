/*
 * Starts the core library. Initialize records the product id, registers each service interface
 * with one singleton implementation and builds the container. If registration data has not been
 * persisted yet, it saves the app version and loads platform resources. Otherwise it checks
 * whether the app version changed since the last launch. Both branches run their async work on the
 * thread pool and block the caller until it finishes, so Initialize returns only after that work
 * is done. ApiManager is resolved last, so it stays null until Initialize completes.
 */
using BrariNor.Xamarin.Core.ApiService.RestServices;
using BrariNor.Xamarin.Core.BYPlatformServices;
using BrariNor.Xamarin.Core.ContactServices;
using BrariNor.Xamarin.Core.DatabaseServices;
using BrariNor.Xamarin.Core.DataManager;
using BrariNor.Xamarin.Core.DataManager.Interfaces;
using BrariNor.Xamarin.Core.DataPreferences;
using BrariNor.Xamarin.Core.DependencyInjection;
using BrariNor.Xamarin.Core.Essentails;
using BrariNor.Xamarin.Core.Helpers;
using BrariNor.Xamarin.Core.Helpers.Interfaces;
using BrariNor.Xamarin.Core.Localization;
using BrariNor.Xamarin.Core.Navigation;
using BrariNor.Xamarin.Core.Network;
using BrariNor.Xamarin.Core.Security;
using Xamarin.Forms;
using System;
using System.Threading.Tasks;
using BrariNor.Xamarin.Core.ViewModel;
using BrariNor.Xamarin.Core.Analytics;
using BrariNor.Xamarin.Core.ApiService.ClientApis.RegistrationApi;

namespace BrariNor.Xamarin.Core
{
    public static class PlatformCore
    {
        #region Public Fields
        /// <summary>
        /// Created once when the class is first touched and shared by every caller; Initialize does
        /// not replace it.
        /// </summary>
        public static readonly NavigationPage Navigation = new NavigationPage();
        #endregion

        #region Initialization

        /// <summary>
        /// Sets up all the required services for Mobility Framework.
        /// This service initialization must be done on the app startup.
        /// </summary>
        public static IApiManager ApiManager { get; set; }
        public static string productId { get; set; }
        public static ILogWriter LogWriter { get; set; }
        /// <summary>
        /// Must run before ApiManager or any resolved service is used, because the container only
        /// exists once BuildServiceProvider has been called below.
        /// </summary>
        public static void Initialize(string ProductId)
        {
            productId = ProductId;
            // Registering all the different services

            IocHelper.RegisterSingleton<IDatabaseService, DatabaseService>();
            IocHelper.RegisterSingleton<IPrefrencesService, PrefrencesService>();
            IocHelper.RegisterSingleton<IContactService, ContactServices.ContactServices>();
            IocHelper.RegisterSingleton<INetworkService, NetworkService>();
            IocHelper.RegisterSingleton<ISecurityService, SecurityService>();

            IocHelper.RegisterSingleton<ApiService.ClientApis.CPSTimeApi.ICpsTimeApi, ApiService.ClientApis.CPSTimeApi.CpsTimeApi>();
            IocHelper.RegisterSingleton<ApiService.ClientApis.RegistrationApi.IRegistrationApi , ApiService.ClientApis.RegistrationApi.RegistrationAPI>();
            IocHelper.RegisterSingleton<ApiService.ClientApis.LangApi.ILangApi , ApiService.ClientApis.LangApi.LangApi>();

            IocHelper.RegisterSingleton<IBYPlatformServices, BYPlatformServices.BYPlatformServices>();
            IocHelper.RegisterSingleton<IRegistrationDataAccess, RegistrationDataAccess>();
            IocHelper.RegisterSingleton<IApiManager, ApiManager>();
            IocHelper.RegisterSingleton<IHttpClientHandler, ApiService.RestServices.HttpClientHandler>();

            IocHelper.RegisterSingleton<IEssentialsService, EssentialsService>();
            IocHelper.RegisterSingleton<INativeHelpers, NativeHelpers>();
            IocHelper.RegisterSingleton<INavigationService, NavigationService>();
            IocHelper.RegisterSingleton<IDisplayService, DisplayService>();
            IocHelper.RegisterSingleton<Alert.IAlertService, Alert.AlertService>();
            IocHelper.RegisterSingleton<ILogWriterWrapper, LogWriterWrapper>();
            IocHelper.RegisterSingleton<IAnalyticsFactory, AnalyticsFactory>();
            IocHelper.RegisterSingleton<IAccelerometer, AccelerometerImplementation>();
            IocHelper.RegisterSingleton<IAppInfo, AppInfoImplementation>();
            IocHelper.RegisterSingleton<IBarometer, BarometerImplementation>();
            IocHelper.RegisterSingleton<IBattery, BatteryImplementation>();
            IocHelper.RegisterSingleton<IBrowser, BrowserImplementation>();
            IocHelper.RegisterSingleton<IClipboard, ClipboardImplementation>();
            IocHelper.RegisterSingleton<ICompass, CompassImplementation>();
            IocHelper.RegisterSingleton<IConnectivity, ConnectivityImplementation>();
            IocHelper.RegisterSingleton<IDeviceDisplay, DeviceDisplayImplementation>();
            IocHelper.RegisterSingleton<IDeviceInfo, DeviceInfoImplementation>();
            IocHelper.RegisterSingleton<IEmail, EmailImplementation>();
            IocHelper.RegisterSingleton<IFileSystem, FileSystemImplementation>();
            IocHelper.RegisterSingleton<IFlashlight, FlashlightImplementation>();
            IocHelper.RegisterSingleton<IGeocoding, GeocodingImplementation>();
            IocHelper.RegisterSingleton<IGeolocation, GeolocationImplementation>();
            IocHelper.RegisterSingleton<IGyroscope, GyroscopeImplementation>();
            IocHelper.RegisterSingleton<ILauncher, LauncherImplementation>();
            IocHelper.RegisterSingleton<IMagnetometer, MagnetometerImplementation>();
            IocHelper.RegisterSingleton<IMainThread, MainThreadImplementation>();
            IocHelper.RegisterSingleton<IMap, MapImplementation>();
            IocHelper.RegisterSingleton<IOrientationSensor, OrientationSensorImplementation>();
            IocHelper.RegisterSingleton<IPhoneDialer, PhoneDialerImplementation>();
            IocHelper.RegisterSingleton<IPreferences, PreferencesImplementation>();
            IocHelper.RegisterSingleton<ISecureStorage, SecureStorageImplementation>();
            IocHelper.RegisterSingleton<IShare, ShareImplementation>();
            IocHelper.RegisterSingleton<ISms, SmsImplementation>();
            IocHelper.RegisterSingleton<ITextToSpeech, TextToSpeechImplementation>();
            IocHelper.RegisterSingleton<IVersionTracking, VersionTrackingImplementation>();
            IocHelper.RegisterSingleton<IVibration, VibrationImplementation>();

            // Building our Dependency Injection.
            IocHelper.BuildServiceProvider();
            // Runs after the container is built and before the first Resolve below; only
            // registrations made before BuildServiceProvider end up in the container.
            PlatformSpecificHelpers.CrossPlatformSpecificHelpers.Init();
            var platformFrameworkService = IocHelper.Resolve<IBYPlatformServices>();

            // A first launch, or any launch before registration data is saved, takes this branch;
            // otherwise the saved version is compared with the running one.
            if (!platformFrameworkService.IsRegistrationDataLoaded)
            {
                // If regisration data is not there, save the app version.
                var prefs = IocHelper.Resolve<IPrefrencesService>();
                // Stores the current version so that a later launch, once registration data
                // exists, has a baseline for CheckForAppUpdate to compare against.
                prefs.Set(Constants.AppVersion, ((IBYPlatformServices)platformFrameworkService).GetAppVersion(), false);

                //If Data Not Persisted, Load through JSON files
                var localizationTask = Task.Run(async () => { await PlatformResources.Init(); });
                Task.WaitAll(localizationTask);

            }
            else
            {
                // CheckForAppUpdate catches its own exceptions, so this wait only blocks and does
                // not throw for failures inside it.
                var updateAppTask = Task.Run(async () => { await CheckForAppUpdate(); });
                Task.WaitAll(updateAppTask);
            }

            // Initializing the Api Manager
            ApiManager = IocHelper.Resolve<IApiManager>();
        }
        #endregion
        /// <summary>
        /// Refreshes the CPS configuration when the running app version differs from the saved one,
        /// then records the new version. If no version is saved, the read falls back to the running
        /// version, so the two match and nothing is refreshed. Version compares every component, so
        /// a saved 1.2 and a running 1.2.0 count as different and trigger a refresh.
        /// </summary>
        static async Task CheckForAppUpdate()
        {
            try
            {
                var prefs = IocHelper.Resolve<IPrefrencesService>();
                var platformFrameworkService = IocHelper.Resolve<IBYPlatformServices>();
                // The Version constructor throws on a string it cannot parse; the catch below logs
                // the exception and Initialize carries on.
                var CurrentAppVersion = new Version(platformFrameworkService.GetAppVersion());
                var SavedAppVersion = new Version(prefs.Get(Constants.AppVersion, platformFrameworkService.GetAppVersion(), false));

                if(CurrentAppVersion != SavedAppVersion)
                {
                    // The new version is saved only after the refresh completes. If the refresh
                    // throws, the saved version stays old and the refresh is tried again on the
                    // next launch.
                    await platformFrameworkService.RefreshCpsConfiguration();
                    prefs.Set(Constants.AppVersion, CurrentAppVersion.ToString(), false);
                }

            }
            catch (Exception ex)
            {
                LogWriter.WriteError(ex);
            }
        }
	}
}
