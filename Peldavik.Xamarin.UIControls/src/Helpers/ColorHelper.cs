/*
 * Extension method that turns a Xamarin.Forms Color into six lowercase hex digits for red, green
 * and blue, with no leading # and the alpha dropped.
 */
using System;
using Xamarin.Forms;

namespace Peldavik.Xamarin.UIControls.Helpers
{
    public static class ColorHelper
    {
        public static string GetHexString(this Color color)
        {
            const int rgbMaxValue = 255;
            const double roundFactor = 1.0;

            // Channels are 0–1 doubles scaled to 0–255, and a factor of 1.0 leaves the rounding at
            // whole numbers: R=0.5 gives 127.5, Math.Round makes it 128, printed as "80".
            var red = (int)(Math.Round(color.R * rgbMaxValue / roundFactor) * roundFactor);
            var green = (int)(Math.Round(color.G * rgbMaxValue / roundFactor) * roundFactor);
            var blue = (int)(Math.Round(color.B * rgbMaxValue / roundFactor) * roundFactor);
            return $"{red:X2}{green:X2}{blue:X2}".ToLower();
        }
    }
}
