/*
 * Converts between ThemeColorName keys and Color values through the shared BaseTheme map of names
 * to hex strings. A name missing from the map gives Color.Default. Going back, the color's
 * ToHexString result must exactly match a stored string, and the first matching key is returned;
 * an unmatched color falls back to AccentColor.
 */
using System;
using System.Globalization;
using System.Linq;
using LorleVo.Components.Extensions;
using LorleVo.Enums;
using static LorleVo.Theme.BaseControl;
using Xamarin.Forms;

namespace LorleVo.Converters
{
    public class ThemeColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is ThemeColorName strkey)
            {
                if (BaseTheme.ContainsKey(strkey))
                {
                    return Color.FromHex(BaseTheme[strkey]);
                }
            }
            return Color.Default;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is Color color)
            {
                var hexValue = color.ToHexString();
                if (BaseTheme.ContainsValue(hexValue))
                {
                    return BaseTheme.FirstOrDefault(x => x.Value == hexValue).Key;
                }
            }
            return ThemeColorName.AccentColor;
        }
    }
}
