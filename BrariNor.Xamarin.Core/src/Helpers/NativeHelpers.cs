/*
 * The platform helpers are reached through CrossPlatformSpecificHelpers.Current. ClearAllCookies
 * first looks up a logout URL in the platform services' generic keys, which needs
 * IBYPlatformServices to be resolvable from IocHelper.
 */
using BrariNor.Xamarin.Core.BYPlatformServices;
using BrariNor.Xamarin.Core.DependencyInjection;
using BrariNor.Xamarin.Core.Helpers.Interfaces;
using BrariNor.Xamarin.PlatformSpecificHelpers;
using System.Threading.Tasks;

namespace BrariNor.Xamarin.Core.Helpers
{
    public class NativeHelpers : INativeHelpers
    {
        public void ClearAllCookies()
        {
            // GetCPSValueByKey returns null when GenericKeys is null or lacks SingleLogout_URL.
            // That null is passed on to ClearAllCookies unchanged.
            var logoutUrl = PlatformHelpers.GetCPSValueByKey<string>(IocHelper.Resolve<IBYPlatformServices>().GenericKeys, "SingleLogout_URL");
            CrossPlatformSpecificHelpers.Current.ClearAllCookies(logoutUrl);
        }

        public void ClearBrowserCookies()
        {
            CrossPlatformSpecificHelpers.Current.ClearBrowserCookies();
        }

        public string GetDeviceLanguage()
        {
            return CrossPlatformSpecificHelpers.Current.GetDeviceLanguage();
        }

        /// <summary>
        /// The platform call is awaited here, so this method's task completes only after the
        /// platform helper's task does.
        /// </summary>
        public async Task<string> GetDeviceUserAgent()
        {
            return await CrossPlatformSpecificHelpers.Current.GetDeviceUserAgent();
        }
    }
}
