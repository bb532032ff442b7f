#define SS_XAMARIN

using BrariNor.Xamarin.Core.DependencyInjection;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Threading.Tasks;

namespace BrariNor.Xamarin.Core.Essentails
{
    [ExcludeFromCodeCoverage]
    public class AccelerometerImplementation : IEssentialsImplementation, IAccelerometer
    {
        void IAccelerometer.Start(global::Xamarin.Essentials.SensorSpeed sensorSpeed) =>
            global::Xamarin.Essentials.Accelerometer.Start(sensorSpeed);
        void IAccelerometer.Stop() =>
            global::Xamarin.Essentials.Accelerometer.Stop();
        bool IAccelerometer.IsMonitoring =>
            global::Xamarin.Essentials.Accelerometer.IsMonitoring;
    }

    [ExcludeFromCodeCoverage]
    public class AppInfoImplementation : IEssentialsImplementation, IAppInfo
    {
        void IAppInfo.ShowSettingsUI() =>
            global::Xamarin.Essentials.AppInfo.ShowSettingsUI();
        string IAppInfo.PackageName =>
            global::Xamarin.Essentials.AppInfo.PackageName;
        string IAppInfo.Name =>
            global::Xamarin.Essentials.AppInfo.Name;
        string IAppInfo.VersionString =>
            global::Xamarin.Essentials.AppInfo.VersionString;
        Version IAppInfo.Version =>
            global::Xamarin.Essentials.AppInfo.Version;
        string IAppInfo.BuildString =>
            global::Xamarin.Essentials.AppInfo.BuildString;
    }

    [ExcludeFromCodeCoverage]
    public class BarometerImplementation : IEssentialsImplementation, IBarometer
    {
        void IBarometer.Start(global::Xamarin.Essentials.SensorSpeed sensorSpeed) =>
            global::Xamarin.Essentials.Barometer.Start(sensorSpeed);
        void IBarometer.Stop() =>
            global::Xamarin.Essentials.Barometer.Stop();
        bool IBarometer.IsMonitoring =>
            global::Xamarin.Essentials.Barometer.IsMonitoring;
    }

    [ExcludeFromCodeCoverage]
    public class BatteryImplementation : IEssentialsImplementation, IBattery
    {
        double IBattery.ChargeLevel =>
            global::Xamarin.Essentials.Battery.ChargeLevel;
        global::Xamarin.Essentials.BatteryState IBattery.State =>
            global::Xamarin.Essentials.Battery.State;
        global::Xamarin.Essentials.BatteryPowerSource IBattery.PowerSource =>
            global::Xamarin.Essentials.Battery.PowerSource;
        global::Xamarin.Essentials.EnergySaverStatus IBattery.EnergySaverStatus =>
            global::Xamarin.Essentials.Battery.EnergySaverStatus;

        event EventHandler<global::Xamarin.Essentials.BatteryInfoChangedEventArgs> IBattery.BatteryInfoChanged
        {
            add => global::Xamarin.Essentials.Battery.BatteryInfoChanged += value;
            remove => global::Xamarin.Essentials.Battery.BatteryInfoChanged -= value;
        }

        event EventHandler<global::Xamarin.Essentials.EnergySaverStatusChangedEventArgs> IBattery.EnergySaverStatusChanged
        {
            add => global::Xamarin.Essentials.Battery.EnergySaverStatusChanged += value;
            remove => global::Xamarin.Essentials.Battery.EnergySaverStatusChanged -= value;
        }
    }

    [ExcludeFromCodeCoverage]
    public class BrowserImplementation : IEssentialsImplementation, IBrowser
    {
        Task IBrowser.OpenAsync(string uri) =>
            global::Xamarin.Essentials.Browser.OpenAsync(uri);
        Task IBrowser.OpenAsync(string uri, global::Xamarin.Essentials.BrowserLaunchMode launchMode) =>
            global::Xamarin.Essentials.Browser.OpenAsync(uri, launchMode);
        Task IBrowser.OpenAsync(string uri, global::Xamarin.Essentials.BrowserLaunchOptions options) =>
            global::Xamarin.Essentials.Browser.OpenAsync(uri, options);
        Task IBrowser.OpenAsync(Uri uri) =>
            global::Xamarin.Essentials.Browser.OpenAsync(uri);
        Task IBrowser.OpenAsync(Uri uri, global::Xamarin.Essentials.BrowserLaunchMode launchMode) =>
            global::Xamarin.Essentials.Browser.OpenAsync(uri, launchMode);
        Task<bool> IBrowser.OpenAsync(Uri uri, global::Xamarin.Essentials.BrowserLaunchOptions options) =>
            global::Xamarin.Essentials.Browser.OpenAsync(uri, options);
    }


    [ExcludeFromCodeCoverage]
    public class ClipboardImplementation : IEssentialsImplementation, IClipboard
    {
        Task IClipboard.SetTextAsync(string text) =>
            global::Xamarin.Essentials.Clipboard.SetTextAsync(text);
        Task<string> IClipboard.GetTextAsync() =>
            global::Xamarin.Essentials.Clipboard.GetTextAsync();
        bool IClipboard.HasText =>
            global::Xamarin.Essentials.Clipboard.HasText;
    }

    [ExcludeFromCodeCoverage]
    public class CompassImplementation : IEssentialsImplementation, ICompass
    {
        void ICompass.Start(global::Xamarin.Essentials.SensorSpeed sensorSpeed) =>
            global::Xamarin.Essentials.Compass.Start(sensorSpeed);
        void ICompass.Start(global::Xamarin.Essentials.SensorSpeed sensorSpeed, bool applyLowPassFilter) =>
            global::Xamarin.Essentials.Compass.Start(sensorSpeed, applyLowPassFilter);
        void ICompass.Stop() =>
            global::Xamarin.Essentials.Compass.Stop();
        bool ICompass.IsMonitoring =>
            global::Xamarin.Essentials.Compass.IsMonitoring;
    }

    [ExcludeFromCodeCoverage]
    public class ConnectivityImplementation : IEssentialsImplementation, IConnectivity
    {
        global::Xamarin.Essentials.NetworkAccess IConnectivity.NetworkAccess =>
            global::Xamarin.Essentials.Connectivity.NetworkAccess;

        IEnumerable<global::Xamarin.Essentials.ConnectionProfile> IConnectivity.ConnectionProfiles =>
            global::Xamarin.Essentials.Connectivity.ConnectionProfiles;

        event EventHandler<global::Xamarin.Essentials.ConnectivityChangedEventArgs> IConnectivity.ConnectivityChanged
        {
            add => global::Xamarin.Essentials.Connectivity.ConnectivityChanged += value;
            remove => global::Xamarin.Essentials.Connectivity.ConnectivityChanged -= value;
        }
    }

    [ExcludeFromCodeCoverage]
    public class DeviceDisplayImplementation : IEssentialsImplementation, IDeviceDisplay
    {
        bool IDeviceDisplay.KeepScreenOn
        {
            get => global::Xamarin.Essentials.DeviceDisplay.KeepScreenOn;
            set => global::Xamarin.Essentials.DeviceDisplay.KeepScreenOn = value;
        }
        global::Xamarin.Essentials.DisplayInfo IDeviceDisplay.MainDisplayInfo =>
            global::Xamarin.Essentials.DeviceDisplay.MainDisplayInfo;

        event EventHandler<global::Xamarin.Essentials.DisplayInfoChangedEventArgs> IDeviceDisplay.MainDisplayInfoChanged
        {
            add => global::Xamarin.Essentials.DeviceDisplay.MainDisplayInfoChanged += value;
            remove => global::Xamarin.Essentials.DeviceDisplay.MainDisplayInfoChanged -= value;
        }
    }

    [ExcludeFromCodeCoverage]
    public class DeviceInfoImplementation : IEssentialsImplementation, IDeviceInfo
    {
        string IDeviceInfo.Model =>
            global::Xamarin.Essentials.DeviceInfo.Model;
        string IDeviceInfo.Manufacturer =>
            global::Xamarin.Essentials.DeviceInfo.Manufacturer;
        string IDeviceInfo.Name =>
            global::Xamarin.Essentials.DeviceInfo.Name;
        string IDeviceInfo.VersionString =>
            global::Xamarin.Essentials.DeviceInfo.VersionString;
        Version IDeviceInfo.Version =>
            global::Xamarin.Essentials.DeviceInfo.Version;
        global::Xamarin.Essentials.DevicePlatform IDeviceInfo.Platform =>
            global::Xamarin.Essentials.DeviceInfo.Platform;
        global::Xamarin.Essentials.DeviceIdiom IDeviceInfo.Idiom =>
            global::Xamarin.Essentials.DeviceInfo.Idiom;
        global::Xamarin.Essentials.DeviceType IDeviceInfo.DeviceType =>
            global::Xamarin.Essentials.DeviceInfo.DeviceType;
    }


    [ExcludeFromCodeCoverage]
    public class EmailImplementation : IEssentialsImplementation, IEmail
    {
        Task IEmail.ComposeAsync() =>
            global::Xamarin.Essentials.Email.ComposeAsync();
        Task IEmail.ComposeAsync(string subject, string body, params string[] to) =>
            global::Xamarin.Essentials.Email.ComposeAsync(subject, body, to);
        Task IEmail.ComposeAsync(global::Xamarin.Essentials.EmailMessage message) =>
            global::Xamarin.Essentials.Email.ComposeAsync(message);
    }


    public class EssentialsService : IEssentialsService
    {
        public string Platform => IocHelper.Resolve<IDeviceInfo>()?.Platform.ToString();
        public string OSVersion => IocHelper.Resolve<IDeviceInfo>()?.VersionString;
        public string DeviceName => $"{IocHelper.Resolve<IDeviceInfo>()?.Manufacturer} {IocHelper.Resolve<IDeviceInfo>()?.Model}";
        public string BuildVersion => IocHelper.Resolve<IAppInfo>()?.VersionString;
        public string PackageName => IocHelper.Resolve<IAppInfo>()?.PackageName;
        public string AppName => IocHelper.Resolve<IAppInfo>()?.Name;
    }

    [ExcludeFromCodeCoverage]
    public class FileSystemImplementation : IEssentialsImplementation, IFileSystem
    {
        Task<System.IO.Stream> IFileSystem.OpenAppPackageFileAsync(string filename) =>
            global::Xamarin.Essentials.FileSystem.OpenAppPackageFileAsync(filename);
        string IFileSystem.CacheDirectory =>
            global::Xamarin.Essentials.FileSystem.CacheDirectory;
        string IFileSystem.AppDataDirectory =>
            global::Xamarin.Essentials.FileSystem.AppDataDirectory;
    }

    [ExcludeFromCodeCoverage]
    public class FlashlightImplementation : IEssentialsImplementation, IFlashlight
    {
        Task IFlashlight.TurnOnAsync() =>
            global::Xamarin.Essentials.Flashlight.TurnOnAsync();
        Task IFlashlight.TurnOffAsync() =>
            global::Xamarin.Essentials.Flashlight.TurnOffAsync();
    }

    [ExcludeFromCodeCoverage]
    public class GeocodingImplementation : IEssentialsImplementation, IGeocoding
    {
        Task<IEnumerable<global::Xamarin.Essentials.Placemark>> IGeocoding.GetPlacemarksAsync(global::Xamarin.Essentials.Location location) =>
            global::Xamarin.Essentials.Geocoding.GetPlacemarksAsync(location);
        Task<IEnumerable<global::Xamarin.Essentials.Placemark>> IGeocoding.GetPlacemarksAsync(double latitude, double longitude) =>
            global::Xamarin.Essentials.Geocoding.GetPlacemarksAsync(latitude, longitude);
        Task<IEnumerable<global::Xamarin.Essentials.Location>> IGeocoding.GetLocationsAsync(string address) =>
            global::Xamarin.Essentials.Geocoding.GetLocationsAsync(address);
    }

    [ExcludeFromCodeCoverage]
    public class GeolocationImplementation : IEssentialsImplementation, IGeolocation
    {
        Task<global::Xamarin.Essentials.Location> IGeolocation.GetLastKnownLocationAsync() =>
            global::Xamarin.Essentials.Geolocation.GetLastKnownLocationAsync();
        Task<global::Xamarin.Essentials.Location> IGeolocation.GetLocationAsync() =>
            global::Xamarin.Essentials.Geolocation.GetLocationAsync();
        Task<global::Xamarin.Essentials.Location> IGeolocation.GetLocationAsync(global::Xamarin.Essentials.GeolocationRequest request) =>
            global::Xamarin.Essentials.Geolocation.GetLocationAsync(request);
        Task<global::Xamarin.Essentials.Location> IGeolocation.GetLocationAsync(global::Xamarin.Essentials.GeolocationRequest request, CancellationToken cancelToken) =>
            global::Xamarin.Essentials.Geolocation.GetLocationAsync(request, cancelToken);
    }

    [ExcludeFromCodeCoverage]
    public class GyroscopeImplementation : IEssentialsImplementation, IGyroscope
    {
        void IGyroscope.Start(global::Xamarin.Essentials.SensorSpeed sensorSpeed) =>
            global::Xamarin.Essentials.Gyroscope.Start(sensorSpeed);
        void IGyroscope.Stop() =>
            global::Xamarin.Essentials.Gyroscope.Stop();
        bool IGyroscope.IsMonitoring =>
            global::Xamarin.Essentials.Gyroscope.IsMonitoring;
    }

    [ExcludeFromCodeCoverage]
    public class LauncherImplementation : IEssentialsImplementation, ILauncher
    {
        Task<bool> ILauncher.CanOpenAsync(string uri) =>
            global::Xamarin.Essentials.Launcher.CanOpenAsync(uri);
        Task<bool> ILauncher.CanOpenAsync(Uri uri) =>
            global::Xamarin.Essentials.Launcher.CanOpenAsync(uri);
        Task ILauncher.OpenAsync(string uri) =>
            global::Xamarin.Essentials.Launcher.OpenAsync(uri);
        Task ILauncher.OpenAsync(Uri uri) =>
            global::Xamarin.Essentials.Launcher.OpenAsync(uri);
    }

    [ExcludeFromCodeCoverage]
    public class MagnetometerImplementation : IEssentialsImplementation, IMagnetometer
    {
        void IMagnetometer.Start(global::Xamarin.Essentials.SensorSpeed sensorSpeed) =>
            global::Xamarin.Essentials.Magnetometer.Start(sensorSpeed);
        void IMagnetometer.Stop() =>
            global::Xamarin.Essentials.Magnetometer.Stop();
        bool IMagnetometer.IsMonitoring =>
            global::Xamarin.Essentials.Magnetometer.IsMonitoring;
    }

    [ExcludeFromCodeCoverage]
    public class MainThreadImplementation : IEssentialsImplementation, IMainThread
    {
        void IMainThread.BeginInvokeOnMainThread(Action action) =>
            global::Xamarin.Essentials.MainThread.BeginInvokeOnMainThread(action);
        bool IMainThread.IsMainThread =>
            global::Xamarin.Essentials.MainThread.IsMainThread;
    }

    [ExcludeFromCodeCoverage]
    public class MapImplementation : IEssentialsImplementation, IMap
    {
        Task IMap.OpenAsync(global::Xamarin.Essentials.Location location) =>
            global::Xamarin.Essentials.Map.OpenAsync(location);
        Task IMap.OpenAsync(global::Xamarin.Essentials.Location location, global::Xamarin.Essentials.MapLaunchOptions options) =>
            global::Xamarin.Essentials.Map.OpenAsync(location, options);
        Task IMap.OpenAsync(double latitude, double longitude) =>
            global::Xamarin.Essentials.Map.OpenAsync(latitude, longitude);
        Task IMap.OpenAsync(double latitude, double longitude, global::Xamarin.Essentials.MapLaunchOptions options) =>
            global::Xamarin.Essentials.Map.OpenAsync(latitude, longitude, options);
        Task IMap.OpenAsync(global::Xamarin.Essentials.Placemark placemark) =>
            global::Xamarin.Essentials.Map.OpenAsync(placemark);
        Task IMap.OpenAsync(global::Xamarin.Essentials.Placemark placemark, global::Xamarin.Essentials.MapLaunchOptions options) =>
            global::Xamarin.Essentials.Map.OpenAsync(placemark, options);
    }

    [ExcludeFromCodeCoverage]
    public class OrientationSensorImplementation : IEssentialsImplementation, IOrientationSensor
    {
        void IOrientationSensor.Start(global::Xamarin.Essentials.SensorSpeed sensorSpeed) =>
            global::Xamarin.Essentials.OrientationSensor.Start(sensorSpeed);
        void IOrientationSensor.Stop() =>
            global::Xamarin.Essentials.OrientationSensor.Stop();
        bool IOrientationSensor.IsMonitoring =>
            global::Xamarin.Essentials.OrientationSensor.IsMonitoring;
    }


    [ExcludeFromCodeCoverage]
    public class PhoneDialerImplementation : IEssentialsImplementation, IPhoneDialer
    {
        void IPhoneDialer.Open(string number) =>
            global::Xamarin.Essentials.PhoneDialer.Open(number);
    }

    [ExcludeFromCodeCoverage]
    public class PreferencesImplementation : IEssentialsImplementation, IPreferences
    {
        bool IPreferences.ContainsKey(string key) =>
            global::Xamarin.Essentials.Preferences.ContainsKey(key);

        void IPreferences.Remove(string key) =>
            global::Xamarin.Essentials.Preferences.Remove(key);

        void IPreferences.Clear() =>
            global::Xamarin.Essentials.Preferences.Clear();

        string IPreferences.Get(string key, string defaultValue) =>
            global::Xamarin.Essentials.Preferences.Get(key, defaultValue);

        bool IPreferences.Get(string key, bool defaultValue) =>
            global::Xamarin.Essentials.Preferences.Get(key, defaultValue);

        int IPreferences.Get(string key, int defaultValue) =>
            global::Xamarin.Essentials.Preferences.Get(key, defaultValue);

        double IPreferences.Get(string key, double defaultValue) =>
            global::Xamarin.Essentials.Preferences.Get(key, defaultValue);

        float IPreferences.Get(string key, float defaultValue) =>
            global::Xamarin.Essentials.Preferences.Get(key, defaultValue);

        long IPreferences.Get(string key, long defaultValue) =>
            global::Xamarin.Essentials.Preferences.Get(key, defaultValue);

        void IPreferences.Set(string key, string value) =>
            global::Xamarin.Essentials.Preferences.Set(key, value);

        void IPreferences.Set(string key, bool value) =>
            global::Xamarin.Essentials.Preferences.Set(key, value);

        void IPreferences.Set(string key, int value) =>
            global::Xamarin.Essentials.Preferences.Set(key, value);

        void IPreferences.Set(string key, double value) =>
            global::Xamarin.Essentials.Preferences.Set(key, value);

        void IPreferences.Set(string key, float value) =>
            global::Xamarin.Essentials.Preferences.Set(key, value);

        void IPreferences.Set(string key, long value) =>
            global::Xamarin.Essentials.Preferences.Set(key, value);

        bool IPreferences.ContainsKey(string key, string sharedName) =>
            global::Xamarin.Essentials.Preferences.ContainsKey(key, sharedName);

        void IPreferences.Remove(string key, string sharedName) =>
            global::Xamarin.Essentials.Preferences.Remove(key, sharedName);

        void IPreferences.Clear(string sharedName) =>
            global::Xamarin.Essentials.Preferences.Clear(sharedName);

        string IPreferences.Get(string key, string defaultValue, string sharedName) =>
            global::Xamarin.Essentials.Preferences.Get(key, defaultValue, sharedName);

        bool IPreferences.Get(string key, bool defaultValue, string sharedName) =>
            global::Xamarin.Essentials.Preferences.Get(key, defaultValue, sharedName);

        int IPreferences.Get(string key, int defaultValue, string sharedName) =>
            global::Xamarin.Essentials.Preferences.Get(key, defaultValue, sharedName);

        double IPreferences.Get(string key, double defaultValue, string sharedName) =>
            global::Xamarin.Essentials.Preferences.Get(key, defaultValue, sharedName);

        float IPreferences.Get(string key, float defaultValue, string sharedName) =>
            global::Xamarin.Essentials.Preferences.Get(key, defaultValue, sharedName);

        long IPreferences.Get(string key, long defaultValue, string sharedName) =>
            global::Xamarin.Essentials.Preferences.Get(key, defaultValue, sharedName);

        void IPreferences.Set(string key, string value, string sharedName) =>
            global::Xamarin.Essentials.Preferences.Set(key, value, sharedName);

        void IPreferences.Set(string key, bool value, string sharedName) =>
            global::Xamarin.Essentials.Preferences.Set(key, value, sharedName);

        void IPreferences.Set(string key, int value, string sharedName) =>
            global::Xamarin.Essentials.Preferences.Set(key, value, sharedName);

        void IPreferences.Set(string key, double value, string sharedName) =>
            global::Xamarin.Essentials.Preferences.Set(key, value, sharedName);

        void IPreferences.Set(string key, float value, string sharedName) =>
            global::Xamarin.Essentials.Preferences.Set(key, value, sharedName);

        void IPreferences.Set(string key, long value, string sharedName) =>
            global::Xamarin.Essentials.Preferences.Set(key, value, sharedName);

        DateTime IPreferences.Get(string key, DateTime defaultValue) =>
            global::Xamarin.Essentials.Preferences.Get(key, defaultValue);

        void IPreferences.Set(string key, DateTime value) =>
            global::Xamarin.Essentials.Preferences.Set(key, value);

        DateTime IPreferences.Get(string key, DateTime defaultValue, string sharedName) =>
            global::Xamarin.Essentials.Preferences.Get(key, defaultValue, sharedName);

        void IPreferences.Set(string key, DateTime value, string sharedName) =>
            global::Xamarin.Essentials.Preferences.Set(key, value, sharedName);
    }

    [ExcludeFromCodeCoverage]
    public class SecureStorageImplementation : IEssentialsImplementation, ISecureStorage
    {
        Task<string> ISecureStorage.GetAsync(string key) =>
            global::Xamarin.Essentials.SecureStorage.GetAsync(key);
        Task ISecureStorage.SetAsync(string key, string value) =>
            global::Xamarin.Essentials.SecureStorage.SetAsync(key, value);
        bool ISecureStorage.Remove(string key) =>
            global::Xamarin.Essentials.SecureStorage.Remove(key);
        void ISecureStorage.RemoveAll() =>
            global::Xamarin.Essentials.SecureStorage.RemoveAll();
    }

    [ExcludeFromCodeCoverage]
    public class ShareImplementation : IEssentialsImplementation, IShare
    {
        Task IShare.RequestAsync(string text) =>
            global::Xamarin.Essentials.Share.RequestAsync(text);
        Task IShare.RequestAsync(string text, string title) =>
            global::Xamarin.Essentials.Share.RequestAsync(text, title);
        Task IShare.RequestAsync(global::Xamarin.Essentials.ShareTextRequest request) =>
            global::Xamarin.Essentials.Share.RequestAsync(request);
        Task IShare.RequestAsync(global::Xamarin.Essentials.ShareFileRequest request) =>
            global::Xamarin.Essentials.Share.RequestAsync(request);
    }

    [ExcludeFromCodeCoverage]
    public class SmsImplementation : IEssentialsImplementation, ISms
    {
        Task ISms.ComposeAsync() =>
            global::Xamarin.Essentials.Sms.ComposeAsync();
        Task ISms.ComposeAsync(global::Xamarin.Essentials.SmsMessage message) =>
            global::Xamarin.Essentials.Sms.ComposeAsync(message);
    }

    [ExcludeFromCodeCoverage]
    public class TextToSpeechImplementation : IEssentialsImplementation, ITextToSpeech
    {
        Task<IEnumerable<global::Xamarin.Essentials.Locale>> ITextToSpeech.GetLocalesAsync() =>
            global::Xamarin.Essentials.TextToSpeech.GetLocalesAsync();
        Task ITextToSpeech.SpeakAsync(string text, CancellationToken cancelToken) =>
            global::Xamarin.Essentials.TextToSpeech.SpeakAsync(text, cancelToken);
        Task ITextToSpeech.SpeakAsync(string text, global::Xamarin.Essentials.SpeechOptions options, CancellationToken cancelToken) =>
            global::Xamarin.Essentials.TextToSpeech.SpeakAsync(text, options, cancelToken);
    }


#if SS_XAMARIN
    [ExcludeFromCodeCoverage]
    public class VersionTrackingImplementation : IEssentialsImplementation, IVersionTracking
    {
        void IVersionTracking.Track() =>
            global::Xamarin.Essentials.VersionTracking.Track();

        bool IVersionTracking.IsFirstLaunchForVersion(string version) =>
            global::Xamarin.Essentials.VersionTracking.IsFirstLaunchForVersion(version);

        bool IVersionTracking.IsFirstLaunchForBuild(string build) =>
            global::Xamarin.Essentials.VersionTracking.IsFirstLaunchForBuild(build);

        bool IVersionTracking.IsFirstLaunchEver =>
            global::Xamarin.Essentials.VersionTracking.IsFirstLaunchEver;

        bool IVersionTracking.IsFirstLaunchForCurrentVersion =>
            global::Xamarin.Essentials.VersionTracking.IsFirstLaunchForCurrentVersion;

        bool IVersionTracking.IsFirstLaunchForCurrentBuild =>
            global::Xamarin.Essentials.VersionTracking.IsFirstLaunchForCurrentBuild;

        string IVersionTracking.CurrentVersion =>
            global::Xamarin.Essentials.VersionTracking.CurrentVersion;

        string IVersionTracking.CurrentBuild =>
            global::Xamarin.Essentials.VersionTracking.CurrentBuild;

        string IVersionTracking.PreviousVersion =>
            global::Xamarin.Essentials.VersionTracking.PreviousVersion;

        string IVersionTracking.PreviousBuild =>
            global::Xamarin.Essentials.VersionTracking.PreviousBuild;

        string IVersionTracking.FirstInstalledVersion =>
            global::Xamarin.Essentials.VersionTracking.FirstInstalledVersion;

        string IVersionTracking.FirstInstalledBuild =>
            global::Xamarin.Essentials.VersionTracking.FirstInstalledBuild;

        IEnumerable<string> IVersionTracking.VersionHistory =>
            global::Xamarin.Essentials.VersionTracking.VersionHistory;

        IEnumerable<string> IVersionTracking.BuildHistory =>
            global::Xamarin.Essentials.VersionTracking.BuildHistory;
    }
#endif
}
