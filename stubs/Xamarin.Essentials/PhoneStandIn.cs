// Stands in for the phone's Xamarin.Essentials: what the phone showed the user, and the switches a test or host turns.
using System;
using System.IO;
using System.Linq;

namespace Xamarin.Essentials
{
    /// <summary>
    /// Not part of Xamarin.Essentials: the record of what the user would have seen on the phone
    /// (browser, launcher, map, dialer, SMS and e-mail composers, share sheet, speech) and the controls
    /// that change the device's state.
    /// </summary>
    public static class PhoneStandIn
    {
        public const string FolderVariable = "BRARINOR_PHONE_DIR";

        /// <summary>Where the phone keeps its files: $BRARINOR_PHONE_DIR, else LocalApplicationData/BrariNorPhone.</summary>
        public static string Folder
        {
            get
            {
                var folder = Environment.GetEnvironmentVariable(FolderVariable);
                return string.IsNullOrWhiteSpace(folder)
                    ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "BrariNorPhone")
                    : folder;
            }
        }

        /// <summary>The last URI opened by Browser, Launcher, Map (a geo: URI) or AppInfo.ShowSettingsUI.</summary>
        public static string LastOpenedUri { get; internal set; }
        public static string LastDialedNumber { get; internal set; }
        public static SmsMessage LastSms { get; internal set; }
        public static EmailMessage LastEmail { get; internal set; }
        /// <summary>The text, URI or file path last handed to the share sheet.</summary>
        public static string LastShared { get; internal set; }
        public static string LastSpoken { get; internal set; }
        public static TimeSpan? LastVibration { get; internal set; }
        public static bool FlashlightOn { get; internal set; }

        /// <summary>Where Geolocation finds the phone and Geocoding's answers.</summary>
        public static Location Location { get; set; } = DefaultLocation();

        /// <summary>Changes the network and raises Connectivity.ConnectivityChanged.</summary>
        public static void SetNetwork(NetworkAccess access, params ConnectionProfile[] profiles) =>
            Connectivity.Change(access, profiles.ToList());

        /// <summary>Clears the record and puts network, screen, clipboard, sensors and location back to a plain phone.</summary>
        public static void Reset()
        {
            LastOpenedUri = LastDialedNumber = LastShared = LastSpoken = null;
            LastSms = null;
            LastEmail = null;
            LastVibration = null;
            FlashlightOn = false;
            Location = DefaultLocation();
            Connectivity.Reset();
            DeviceDisplay.KeepScreenOn = false;
            Clipboard.Reset();
            Sensors.StopAll();
        }

        /// <summary>As if the app were started again: VersionTracking reads its history anew on next use.</summary>
        public static void Restart() => VersionTracking.Forget();

        private static Location DefaultLocation() => new Location(47.3769, 8.5417);
    }
}
