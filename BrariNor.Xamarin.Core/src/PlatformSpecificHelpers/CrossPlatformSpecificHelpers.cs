using System;
using System.Globalization;
using System.Net;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace BrariNor.Xamarin.PlatformSpecificHelpers
{
    /// <summary>
    /// What the phone's platform layer does for NativeHelpers: its cookie store, language and web user agent.
    /// </summary>
    public interface IPlatformSpecificHelpers
    {
        void ClearAllCookies(string logoutUrl);
        void ClearBrowserCookies();
        string GetDeviceLanguage();
        Task<string> GetDeviceUserAgent();
    }

    /// <summary>
    /// Cross-platform entry point: Init runs at start-up, then Current serves the implementation.
    /// </summary>
    public static class CrossPlatformSpecificHelpers
    {
        static IPlatformSpecificHelpers implementation;

        public static void Init()
        {
            if (implementation == null)
                implementation = new PlatformSpecificHelpersImplementation();
        }

        public static IPlatformSpecificHelpers Current =>
            implementation ?? throw new InvalidOperationException("CrossPlatformSpecificHelpers.Init must run first.");
    }

    public class PlatformSpecificHelpersImplementation : IPlatformSpecificHelpers
    {
        /// <summary>The cookies that the app's web views share.</summary>
        public CookieContainer Cookies { get; private set; } = new CookieContainer();

        /// <summary>The browser's own cookies, kept apart from the web views'.</summary>
        public CookieContainer BrowserCookies { get; private set; } = new CookieContainer();

        public void ClearAllCookies(string logoutUrl)
        {
            Cookies = new CookieContainer();
            ClearBrowserCookies();
        }

        public void ClearBrowserCookies()
        {
            BrowserCookies = new CookieContainer();
        }

        public string GetDeviceLanguage() => CultureInfo.CurrentUICulture.Name;

        public Task<string> GetDeviceUserAgent() => Task.FromResult(
            $"Mozilla/5.0 (Linux; Android {DeviceInfo.VersionString}; {DeviceInfo.Model}) Mobile");
    }
}
