/*
 * Binding converter that returns true when the value's text has at least one non-whitespace
 * character, and false otherwise.
 */
using System;
using Xamarin.Forms;

namespace Peldavik.Xamarin.UIControls.Converters
{
    public class TextToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Null, empty and whitespace-only text give false; non-string values go through
            // ToString, so the number 0 gives true.
            if(string.IsNullOrWhiteSpace(value?.ToString()))
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Hands the incoming value back unchanged instead of rebuilding any text.
            return value;
        }
    }
}
