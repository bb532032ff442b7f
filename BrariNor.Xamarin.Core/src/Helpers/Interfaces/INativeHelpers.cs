using System.Net.Http;
using System.Threading.Tasks;

namespace BrariNor.Xamarin.Core.Helpers.Interfaces
{
    public interface INativeHelpers
    {
        /// <summary>
        /// on IOS, this returns the culture-name from cultureInfo. 
        /// </summary>
        /// <returns></returns>
        string GetDeviceLanguage();

        /// <summary>
        /// Removes every stored cookie, so sessions held in web views also end.
        /// </summary>
        void ClearAllCookies();
        /// <summary>
        /// Asynchronous because a platform may need a web view to read the agent.
        /// </summary>
        Task<string> GetDeviceUserAgent();
    }
}
