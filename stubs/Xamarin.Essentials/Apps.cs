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
        public static Task OpenAsync(string uri) => OpenAsync(uri, BrowserLaunchMode.SystemPreferred);
        public static Task OpenAsync(string uri, BrowserLaunchMode launchMode) => OpenAsync(uri, new BrowserLaunchOptions { LaunchMode = launchMode });
        public static Task OpenAsync(string uri, BrowserLaunchOptions options) => OpenAsync(new Uri(uri), options);
        public static Task OpenAsync(Uri uri) => OpenAsync(uri, BrowserLaunchMode.SystemPreferred);
        public static Task OpenAsync(Uri uri, BrowserLaunchMode launchMode) => OpenAsync(uri, new BrowserLaunchOptions { LaunchMode = launchMode });

        public static Task<bool> OpenAsync(Uri uri, BrowserLaunchOptions options)
        {
            if (uri == null)
                throw new ArgumentNullException(nameof(uri));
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
        public BrowserLaunchMode LaunchMode { get; set; }
    }

    public static class Launcher
    {
        public static Task<bool> CanOpenAsync(string uri) => CanOpenAsync(ToUri(uri));

        public static Task<bool> CanOpenAsync(Uri uri)
        {
            if (uri == null)
                throw new ArgumentNullException(nameof(uri));
            return Task.FromResult(uri.IsAbsoluteUri);
        }

        public static Task OpenAsync(string uri) => OpenAsync(ToUri(uri));

        public static Task OpenAsync(Uri uri)
        {
            if (uri == null)
                throw new ArgumentNullException(nameof(uri));
            PhoneStandIn.LastOpenedUri = uri.OriginalString;
            return Task.CompletedTask;
        }

        private static Uri ToUri(string uri)
        {
            if (string.IsNullOrWhiteSpace(uri))
                throw new ArgumentNullException(nameof(uri));
            return new Uri(uri, UriKind.RelativeOrAbsolute);
        }
    }

    public static class PhoneDialer
    {
        public static void Open(string number)
        {
            if (string.IsNullOrWhiteSpace(number))
                throw new ArgumentNullException(nameof(number));
            PhoneStandIn.LastDialedNumber = number;
        }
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
            : this(body, string.IsNullOrWhiteSpace(recipient) ? null : new[] { recipient })
        {
        }

        public SmsMessage(string body, IEnumerable<string> recipients)
        {
            Body = body;
            Recipients = recipients?.Where(r => !string.IsNullOrWhiteSpace(r)).ToList() ?? new List<string>();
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

        public static Task RequestAsync(string text, string title) => RequestAsync(new ShareTextRequest(text, title));

        public static Task RequestAsync(ShareTextRequest request)
        {
            if (request == null)
                throw new ArgumentNullException(nameof(request));
            if (string.IsNullOrEmpty(request.Text) && string.IsNullOrEmpty(request.Uri))
                throw new ArgumentException("Both the Text and Uri are invalid. Make sure to include at least one of them in the request.");
            PhoneStandIn.LastShared = string.IsNullOrEmpty(request.Text) ? request.Uri : request.Text;
            return Task.CompletedTask;
        }

        public static Task RequestAsync(ShareFileRequest request)
        {
            if (request?.File == null)
                throw new ArgumentException("File path was not specified.");
            PhoneStandIn.LastShared = request.File.FullPath;
            return Task.CompletedTask;
        }
    }

    public class ShareTextRequest
    {
        public ShareTextRequest()
        {
        }

        public ShareTextRequest(string text) => Text = text;

        public ShareTextRequest(string text, string title)
            : this(text) => Title = title;

        public string Title { get; set; }
        public string Text { get; set; }
        public string Uri { get; set; }
    }

    public class ShareFileRequest
    {
        public ShareFileRequest()
        {
        }

        public ShareFileRequest(string title, ShareFile file)
        {
            Title = title;
            File = file;
        }

        public string Title { get; set; }
        public ShareFile File { get; set; }
    }

    public class ShareFile
    {
        public ShareFile(string fullPath) => FullPath = fullPath;

        public string FullPath { get; }
    }

    public static class TextToSpeech
    {
        public static Task<IEnumerable<Locale>> GetLocalesAsync() =>
            Task.FromResult<IEnumerable<Locale>>(new[] { new Locale("en", "US", "English (United States)", "en-US") });

        public static Task SpeakAsync(string text, CancellationToken cancelToken = default) => SpeakAsync(text, null, cancelToken);

        public static Task SpeakAsync(string text, SpeechOptions options, CancellationToken cancelToken = default)
        {
            if (string.IsNullOrWhiteSpace(text))
                throw new ArgumentNullException(nameof(text), "Text cannot be null or empty string");
            if (!cancelToken.IsCancellationRequested)
                PhoneStandIn.LastSpoken = text;
            return Task.CompletedTask;
        }
    }

    public class Locale
    {
        internal Locale(string language, string country, string name, string id)
        {
            Language = language;
            Country = country;
            Name = name;
            Id = id;
        }

        public string Language { get; }
        public string Country { get; }
        public string Name { get; }
        public string Id { get; }
    }

    public class SpeechOptions
    {
        public Locale Locale { get; set; }
        public float? Pitch { get; set; }
        public float? Volume { get; set; }
    }

    public static class Map
    {
        public static Task OpenAsync(Location location) => OpenAsync(location, new MapLaunchOptions());

        public static Task OpenAsync(Location location, MapLaunchOptions options)
        {
            if (location == null)
                throw new ArgumentNullException(nameof(location));
            return OpenAsync(location.Latitude, location.Longitude, options);
        }

        public static Task OpenAsync(double latitude, double longitude) => OpenAsync(latitude, longitude, new MapLaunchOptions());

        public static Task OpenAsync(double latitude, double longitude, MapLaunchOptions options)
        {
            if (options == null)
                throw new ArgumentNullException(nameof(options));
            var point = FormattableString.Invariant($"{latitude},{longitude}");
            return Open($"geo:{point}?q={point}" + (string.IsNullOrWhiteSpace(options.Name) ? string.Empty : $"({Uri.EscapeDataString(options.Name)})"));
        }

        public static Task OpenAsync(Placemark placemark) => OpenAsync(placemark, new MapLaunchOptions());

        public static Task OpenAsync(Placemark placemark, MapLaunchOptions options)
        {
            if (placemark == null)
                throw new ArgumentNullException(nameof(placemark));
            var address = string.Join(" ", new[] { placemark.Thoroughfare, placemark.Locality, placemark.CountryName }.Where(p => !string.IsNullOrWhiteSpace(p)));
            if (address.Length == 0 && placemark.Location != null)
                return OpenAsync(placemark.Location, options);
            return Open("geo:0,0?q=" + Uri.EscapeDataString(address));
        }

        private static Task Open(string uri)
        {
            PhoneStandIn.LastOpenedUri = uri;
            return Task.CompletedTask;
        }
    }

    public class MapLaunchOptions
    {
        public string Name { get; set; }
    }

    public class Location
    {
        public Location()
        {
        }

        public Location(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
            Timestamp = DateTimeOffset.UtcNow;
        }

        public Location(Location point)
            : this(point.Latitude, point.Longitude)
        {
        }

        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public DateTimeOffset Timestamp { get; set; }

        public override string ToString() => FormattableString.Invariant($"Latitude: {Latitude}, Longitude: {Longitude}");
    }

    public class Placemark
    {
        public Location Location { get; set; }
        public string CountryName { get; set; }
        public string Locality { get; set; }
        public string Thoroughfare { get; set; }
    }

    public class GeolocationRequest
    {
        public TimeSpan Timeout { get; set; }
    }

    /// <summary>The phone stands where PhoneStandIn.Location says.</summary>
    public static class Geolocation
    {
        public static Task<Location> GetLastKnownLocationAsync() => GetLocationAsync();

        public static Task<Location> GetLocationAsync() => GetLocationAsync(new GeolocationRequest());

        public static Task<Location> GetLocationAsync(GeolocationRequest request) => GetLocationAsync(request, default);

        public static Task<Location> GetLocationAsync(GeolocationRequest request, CancellationToken cancelToken)
        {
            cancelToken.ThrowIfCancellationRequested();
            return Task.FromResult(new Location(PhoneStandIn.Location));
        }
    }

    /// <summary>Every address is found at the phone's location; a point's placemark holds only the point.</summary>
    public static class Geocoding
    {
        public static Task<IEnumerable<Placemark>> GetPlacemarksAsync(Location location)
        {
            if (location == null)
                throw new ArgumentNullException(nameof(location));
            return GetPlacemarksAsync(location.Latitude, location.Longitude);
        }

        public static Task<IEnumerable<Placemark>> GetPlacemarksAsync(double latitude, double longitude) =>
            Task.FromResult<IEnumerable<Placemark>>(new[]
            {
                new Placemark { Location = new Location(latitude, longitude) }
            });

        public static Task<IEnumerable<Location>> GetLocationsAsync(string address)
        {
            if (address == null)
                throw new ArgumentNullException(nameof(address));
            return Task.FromResult<IEnumerable<Location>>(new[] { new Location(PhoneStandIn.Location) });
        }
    }
}
