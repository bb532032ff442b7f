/*
 * Maps the app's KeyboardType enum to a Xamarin.Forms Keyboard so an Entry's keyboard can be
 * chosen through a binding. Any value that is not a KeyboardType, including null, yields
 * Keyboard.Default. ConvertBack returns its input unchanged, so it does not turn a Keyboard back
 * into a KeyboardType.
 */
using System;
using LorleVo.Enums;
using Xamarin.Forms;

namespace LorleVo.Converters
{
    public class CustomKeyboardTypeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Keyboard keyBoard = Keyboard.Default;
            if (value is KeyboardType)
            {
                switch (((KeyboardType)value))
                {
                    case KeyboardType.Chat:
                        keyBoard = Keyboard.Chat;
                        break;
                    case KeyboardType.Email:
                        keyBoard = Keyboard.Email;
                        break;
                    // Number and Phone are the cases whose names differ from their targets: they
                    // map to Numeric and Telephone.
                    case KeyboardType.Number:
                        keyBoard = Keyboard.Numeric;
                        break;
                    case KeyboardType.Phone:
                        keyBoard = Keyboard.Telephone;
                        break;
                    case KeyboardType.Text:
                        keyBoard = Keyboard.Text;
                        break;
                    case KeyboardType.Url:
                        keyBoard = Keyboard.Url;
                        break;
                    // Catches KeyboardType values not listed above.
                    default:
                        keyBoard = Keyboard.Default;
                        break;
                }
            }
            return keyBoard;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value;
        }
    }
}
