/*
 * Returns true when the bound ListItemImageType's name equals the converter parameter's string;
 * other values or a null parameter give false. ConvertBack passes the value through.
 */
using LorleVo.Enums;
using System;
using System.Globalization;
using Xamarin.Forms;

namespace LorleVo.Converters
{
    public class ListItemImageTypeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool showText = false;
            if (value is ListItemImageType)
                showText = ((ListItemImageType)value).ToString() == parameter?.ToString();

            return showText;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }
}
