// Stands in for the phone's Xamarin.Essentials: one plain Android phone (identity, screen, battery, network, threads, files, clipboard).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    /// <summary>
    /// Every value is fixed, and the device is reported as virtual; Xamarin.Essentials reads these
    /// values from the running device.
    /// </summary>
    public static class DeviceInfo
    {
        public static string Model => "Phone";
        public static string Manufacturer => "BrariNor";
        public static string Name => "BrariNor Phone";
        public static string VersionString => "11";
        public static Version Version => new Version(11, 0);
        public static DevicePlatform Platform => DevicePlatform.Android;
        public static DeviceIdiom Idiom => DeviceIdiom.Phone;
        public static DeviceType DeviceType => DeviceType.Virtual;
    }

    public readonly struct DevicePlatform
    {
        private readonly string _name;

        private DevicePlatform(string name) => _name = name;

        /// <summary>
        /// Android is the only platform here, while Xamarin.Essentials also defines iOS, UWP and
        /// others.
        /// </summary>
        public static DevicePlatform Android { get; } = new DevicePlatform("Android");

        public override string ToString() => _name ?? string.Empty;
    }

    public readonly struct DeviceIdiom
    {
        /// <summary>
        /// Phone is the only idiom here and holds no name, so ToString gives the type name, unlike
        /// Xamarin.Essentials, where it gives the idiom's name.
        /// </summary>
        public static DeviceIdiom Phone { get; } = new DeviceIdiom();
    }

    public enum DeviceType
    {
        Unknown = 0,
        Physical = 1,
        Virtual = 2
    }

    public static class DeviceDisplay
    {
        public static bool KeepScreenOn { get; set; }

        /// <summary>
        /// A fixed portrait screen, whereas Xamarin.Essentials reads the current display.
        /// </summary>
        public static DisplayInfo MainDisplayInfo { get; } = new DisplayInfo(1080, 1920, 2.625, DisplayOrientation.Portrait, DisplayRotation.Rotation0);

#pragma warning disable CS0067 // the plain phone's screen does not turn while it runs here
        public static event EventHandler<DisplayInfoChangedEventArgs> MainDisplayInfoChanged;
#pragma warning restore CS0067
    }

    public readonly struct DisplayInfo
    {
        public DisplayInfo(double width, double height, double density, DisplayOrientation orientation, DisplayRotation rotation)
        {
            Width = width;
            Height = height;
            Density = density;
            Orientation = orientation;
            Rotation = rotation;
        }

        public double Width { get; }
        public double Height { get; }
        public double Density { get; }
        public DisplayOrientation Orientation { get; }
        public DisplayRotation Rotation { get; }
    }

    public enum DisplayOrientation
    {
        Unknown = 0,
        Portrait = 1,
        Landscape = 2
    }

    public enum DisplayRotation
    {
        Unknown = 0,
        Rotation0 = 1,
        Rotation90 = 2,
        Rotation180 = 3,
        Rotation270 = 4
    }

    public class DisplayInfoChangedEventArgs : EventArgs
    {
    }

    public static class Battery
    {
        /// <summary>
        /// Fixed readings, whereas Xamarin.Essentials reads the device's battery.
        /// </summary>
        public static double ChargeLevel => 0.8;
        public static BatteryState State => BatteryState.Discharging;
        public static BatteryPowerSource PowerSource => BatteryPowerSource.Battery;
        public static EnergySaverStatus EnergySaverStatus => EnergySaverStatus.Off;

#pragma warning disable CS0067 // a plain phone's battery does not change while it runs here
        public static event EventHandler<BatteryInfoChangedEventArgs> BatteryInfoChanged;
        public static event EventHandler<EnergySaverStatusChangedEventArgs> EnergySaverStatusChanged;
#pragma warning restore CS0067
    }

    public enum BatteryState
    {
        Unknown = 0,
        Charging = 1,
        Discharging = 2,
        Full = 3,
        NotCharging = 4,
        NotPresent = 5
    }

    public enum BatteryPowerSource
    {
        Unknown = 0,
        Battery = 1,
        AC = 2,
        Usb = 3,
        Wireless = 4
    }

    public enum EnergySaverStatus
    {
        Unknown = 0,
        On = 1,
        Off = 2
    }

    public class BatteryInfoChangedEventArgs : EventArgs
    {
    }

    public class EnergySaverStatusChangedEventArgs : EventArgs
    {
    }

    public static class Connectivity
    {
        private static readonly object Gate = new object();
        private static NetworkAccess _access = NetworkAccess.Internet;
        private static IReadOnlyList<ConnectionProfile> _profiles = new[] { ConnectionProfile.WiFi };

        public static NetworkAccess NetworkAccess { get { lock (Gate) return _access; } }

        public static IEnumerable<ConnectionProfile> ConnectionProfiles { get { lock (Gate) return _profiles; } }

        public static event EventHandler<ConnectivityChangedEventArgs> ConnectivityChanged;

        internal static void Change(NetworkAccess access, IReadOnlyList<ConnectionProfile> profiles)
        {
            lock (Gate)
            {
                if (access == _access && profiles.SequenceEqual(_profiles))
                    return;
                _access = access;
                _profiles = profiles;
            }
            // The arguments carry no values here, while in Xamarin.Essentials they give the new
            // access and profiles.
            ConnectivityChanged?.Invoke(null, new ConnectivityChangedEventArgs());
        }

        internal static void Reset() => Change(NetworkAccess.Internet, new[] { ConnectionProfile.WiFi });
    }

    public enum NetworkAccess
    {
        Unknown = 0,
        None = 1,
        Local = 2,
        ConstrainedInternet = 3,
        Internet = 4
    }

    public enum ConnectionProfile
    {
        Unknown = 0,
        Bluetooth = 1,
        Cellular = 2,
        Ethernet = 3,
        WiFi = 4
    }

    public class ConnectivityChangedEventArgs : EventArgs
    {
    }

    /// <summary>The thread that calls is the main thread here, so work runs at once.</summary>
    public static class MainThread
    {
        public static bool IsMainThread => true;

        public static void BeginInvokeOnMainThread(Action action) => action();
    }

    public static class FileSystem
    {
        public static string AppDataDirectory => Directory.CreateDirectory(Path.Combine(PhoneStandIn.Folder, "data")).FullName;

        public static string CacheDirectory => Directory.CreateDirectory(Path.Combine(PhoneStandIn.Folder, "cache")).FullName;

        /// <summary>The app package is the program's own folder.</summary>
        public static Task<Stream> OpenAppPackageFileAsync(string filename)
        {
            var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, filename.Replace('\\', Path.DirectorySeparatorChar));
            return Task.FromResult<Stream>(File.OpenRead(path));
        }
    }

    public static class Flashlight
    {
        public static Task TurnOnAsync()
        {
            // This only records the state, whereas Xamarin.Essentials switches the camera's flash.
            PhoneStandIn.FlashlightOn = true;
            return Task.CompletedTask;
        }

        public static Task TurnOffAsync()
        {
            PhoneStandIn.FlashlightOn = false;
            return Task.CompletedTask;
        }
    }

    public static class Vibration
    {
        public static void Vibrate() => Vibrate(TimeSpan.FromMilliseconds(500));

        public static void Vibrate(double duration) => Vibrate(TimeSpan.FromMilliseconds(duration));

        /// <summary>
        /// This only records the duration and nothing vibrates, unlike Xamarin.Essentials.
        /// </summary>
        public static void Vibrate(TimeSpan duration) => PhoneStandIn.LastVibration = duration;

        public static void Cancel() => PhoneStandIn.LastVibration = null;
    }

    public static class Clipboard
    {
        private static volatile string _text;

        public static bool HasText => !string.IsNullOrEmpty(_text);

        public static Task SetTextAsync(string text)
        {
            _text = text;
            return Task.CompletedTask;
        }

        public static Task<string> GetTextAsync() => Task.FromResult(HasText ? _text : null);

        internal static void Reset() => _text = null;
    }
}
