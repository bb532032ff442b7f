using BrariNor.Xamarin.Core.Helpers.Interfaces;
using Newtonsoft.Json.Linq;
using Xamarin.Forms;
using BrariNor.Xamarin.Core.Model.Registration;

namespace BrariNor.Xamarin.Core.Helpers
{
    public static class PlatformHelpers
    {
        #region Extension Methods
        /// <summary>
        /// True only if the whole string parses as a JSON token; parse errors yield false, never an
        /// exception.
        /// </summary>
        public static bool ValidateJSON(this string s)
        {
            try
            {
                JToken.Parse(s);
                return true;
            }
            catch
            {
                return false;
            }
        }
        #endregion Extension Methods
    }
}
