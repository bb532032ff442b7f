// Stands in for the phone's Xamarin.Essentials: the apps a call hands over to (browser, launcher, map, dialer, SMS, e-mail, share, speech) and the location.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class Browser
    {
        public static Task OpenAsync(string uri) => OpenAsync(new Uri(uri), null);
        /// <summary>
        /// The launch mode is dropped here and in the Uri overload below; Xamarin.Essentials uses
        /// it to choose an in-app or external browser.
        /// </summary>
        public static Task OpenAsync(string uri, BrowserLaunchMode launchMode) => OpenAsync(new Uri(uri), null);
        public static Task OpenAsync(string uri, BrowserLaunchOptions options) => OpenAsync(new Uri(uri), options);
        public static Task OpenAsync(Uri uri) => OpenAsync(uri, null);
        public static Task OpenAsync(Uri uri, BrowserLaunchMode launchMode) => OpenAsync(uri, null);

        /// <summary>
        /// No browser opens and the result is always true.
        /// </summary>
        public static Task<bool> OpenAsync(Uri uri, BrowserLaunchOptions options)
        {
            PhoneStandIn.LastOpenedUri = uri.AbsoluteUri;
            return Task.FromResult(true);
        }
    }

    public enum BrowserLaunchMode
    {
        SystemPreferred = 0,
        External = 1
    }

    public class BrowserLaunchOptions
    {
    }

    public static class Launcher
    {
        public static Task<bool> CanOpenAsync(string uri) => CanOpenAsync(new Uri(uri, UriKind.RelativeOrAbsolute));

        /// <summary>
        /// Any absolute address counts as openable; Xamarin.Essentials asks the system whether some
        /// app handles it.
        /// </summary>
        public static Task<bool> CanOpenAsync(Uri uri) => Task.FromResult(uri.IsAbsoluteUri);

        public static Task OpenAsync(string uri) => OpenAsync(new Uri(uri, UriKind.RelativeOrAbsolute));

        public static Task OpenAsync(Uri uri)
        {
            PhoneStandIn.LastOpenedUri = uri.OriginalString;
            return Task.CompletedTask;
        }
    }

    public static class PhoneDialer
    {
        public static void Open(string number) => PhoneStandIn.LastDialedNumber = number;
    }

    public static class Sms
    {
        public static Task ComposeAsync() => ComposeAsync(null);

        public static Task ComposeAsync(SmsMessage message)
        {
            PhoneStandIn.LastSms = message ?? new SmsMessage();
            return Task.CompletedTask;
        }
    }

    public class SmsMessage
    {
        public SmsMessage()
        {
        }

        public SmsMessage(string body, string recipient)
        {
            Body = body;
            Recipients = new List<string> { recipient };
        }

        public string Body { get; set; }
        public List<string> Recipients { get; set; } = new List<string>();
    }

    public static class Email
    {
        public static Task ComposeAsync() => ComposeAsync(null);

        public static Task ComposeAsync(string subject, string body, params string[] to) => ComposeAsync(new EmailMessage(subject, body, to));

        public static Task ComposeAsync(EmailMessage message)
        {
            PhoneStandIn.LastEmail = message ?? new EmailMessage();
            return Task.CompletedTask;
        }
    }

    public class EmailMessage
    {
        public EmailMessage()
        {
        }

        public EmailMessage(string subject, string body, params string[] to)
        {
            Subject = subject;
            Body = body;
            To = to?.ToList() ?? new List<string>();
        }

        public string Subject { get; set; }
        public string Body { get; set; }
        public List<string> To { get; set; } = new List<string>();
        public List<string> Cc { get; set; } = new List<string>();
        public List<string> Bcc { get; set; } = new List<string>();
    }

    public static class Share
    {
        public static Task RequestAsync(string text) => RequestAsync(new ShareTextRequest(text));

        public static Task RequestAsync(string text, string title) => RequestAsync(new ShareTextRequest(text));

        public static Task RequestAsync(ShareTextRequest request)
        {
            PhoneStandIn.LastShared = request.Text;
            return Task.CompletedTask;
        }

        public static Task RequestAsync(ShareFileRequest request)
        {
            PhoneStandIn.LastShared = request.File.FullPath;
            return Task.CompletedTask;
        }
    }

    public class ShareTextRequest
    {
        public ShareTextRequest(string text) => Text = text;

        public string Text { get; set; }
    }

    public class ShareFileRequest
    {
        public ShareFile File { get; set; }
    }

    /// <summary>
    /// With no constructor and no setter, FullPath stays null here; Xamarin.Essentials builds a
    /// ShareFile from a file path.
    /// </summary>
    public class ShareFile
    {
        public string FullPath { get; }
    }

    public static class TextToSpeech
    {
        /// <summary>
        /// Only one Locale with no fields comes back; Xamarin.Essentials lists the device's voices.
        /// </summary>
        public static Task<IEnumerable<Locale>> GetLocalesAsync() =>
            Task.FromResult<IEnumerable<Locale>>(new[] { new Locale() });

        public static Task SpeakAsync(string text, CancellationToken cancelToken = default) => SpeakAsync(text, null, cancelToken);

        /// <summary>
        /// Nothing is spoken and options are not read; the text is only recorded.
        /// </summary>
        public static Task SpeakAsync(string text, SpeechOptions options, CancellationToken cancelToken = default)
        {
            if (!cancelToken.IsCancellationRequested)
                PhoneStandIn.LastSpoken = text;
            return Task.CompletedTask;
        }
    }

    /// <summary>The one voice of the plain phone.</summary>
    public class Locale
    {
        internal Locale()
        {
        }
    }

    public class SpeechOptions
    {
    }

    public static class Map
    {
        public static Task OpenAsync(Location location) => OpenAsync(location, new MapLaunchOptions());

        public static Task OpenAsync(Location location, MapLaunchOptions options) => OpenAsync(location.Latitude, location.Longitude, options);

        public static Task OpenAsync(double latitude, double longitude) => OpenAsync(latitude, longitude, new MapLaunchOptions());

        /// <summary>
        /// Options are not read and no map app opens.
        /// </summary>
        public static Task OpenAsync(double latitude, double longitude, MapLaunchOptions options)
        {
            var point = FormattableString.Invariant($"{latitude},{longitude}");
            PhoneStandIn.LastOpenedUri = $"geo:{point}?q={point}";
            return Task.CompletedTask;
        }

        public static Task OpenAsync(Placemark placemark) => OpenAsync(placemark, new MapLaunchOptions());

        public static Task OpenAsync(Placemark placemark, MapLaunchOptions options) => OpenAsync(placemark.Location, options);
    }

    public class MapLaunchOptions
    {
    }

    public class Location
    {
        public Location(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; }
        public double Longitude { get; }
    }

    public class Placemark
    {
        public Location Location { get; set; }
    }

    public class GeolocationRequest
    {
    }

    /// <summary>The phone stands where PhoneStandIn.Location says.</summary>
    public static class Geolocation
    {
        /// <summary>
        /// The last known location is simply the current one, PhoneStandIn.Location.
        /// </summary>
        public static Task<Location> GetLastKnownLocationAsync() => GetLocationAsync();

        public static Task<Location> GetLocationAsync() => GetLocationAsync(new GeolocationRequest());

        public static Task<Location> GetLocationAsync(GeolocationRequest request) => GetLocationAsync(request, default);

        public static Task<Location> GetLocationAsync(GeolocationRequest request, CancellationToken cancelToken)
        {
            cancelToken.ThrowIfCancellationRequested();
            return Task.FromResult(PhoneStandIn.Location);
        }
    }

    /// <summary>Every address is found at the phone's location; a point's placemark holds only the point.</summary>
    public static class Geocoding
    {
        public static Task<IEnumerable<Placemark>> GetPlacemarksAsync(Location location) => GetPlacemarksAsync(location.Latitude, location.Longitude);

        public static Task<IEnumerable<Placemark>> GetPlacemarksAsync(double latitude, double longitude) =>
            Task.FromResult<IEnumerable<Placemark>>(new[]
            {
                new Placemark { Location = new Location(latitude, longitude) }
            });

        /// <summary>
        /// Any address, even an unknown one, gives the phone's location; Xamarin.Essentials looks
        /// the address up.
        /// </summary>
        public static Task<IEnumerable<Location>> GetLocationsAsync(string address) =>
            Task.FromResult<IEnumerable<Location>>(new[] { PhoneStandIn.Location });
    }
}
