using System;
using Xamarin.Forms;

namespace LorleVo.Components.Extensions
{
    public static class ColorExtensions
    {
        /// <summary>
        /// "#RRGGBB" in capitals, the form BaseTheme holds its colours in; alpha is left out.
        /// </summary>
        public static string ToHexString(this Color color)
        {
            int Part(double value) => (int)Math.Round(value * 255);
            return $"#{Part(color.R):X2}{Part(color.G):X2}{Part(color.B):X2}";
        }
    }
}
