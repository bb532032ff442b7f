/*
 * String helpers for JSON validation and for typed reads from string-keyed configuration maps.
 * GetCPSValueByKey does the conversion with the invariant culture, so results do not depend on the
 * device locale.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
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
        /// Returns true when Newtonsoft can parse the text as any JSON token, for example "42" or
        /// "{}". Any exception thrown while parsing gives false.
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

        /// <summary>
        /// The configuration value under key converted to T; default(T) for a null map or a missing key.
        /// </summary>
        public static T GetCPSValueByKey<T>(Dictionary<string, string> values, string key)
        {
            // A key that exists but maps to a null string also yields default(T). For example, a
            // null value read as int gives 0.
            if (values == null || !values.TryGetValue(key, out var value) || value == null)
                return default(T);
            // With the invariant culture, "1.5" read as double gives 1.5 on every device locale.
            // Text that cannot be converted to T makes Convert.ChangeType throw, and that
            // exception reaches the caller.
            return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
        }
    }
}
