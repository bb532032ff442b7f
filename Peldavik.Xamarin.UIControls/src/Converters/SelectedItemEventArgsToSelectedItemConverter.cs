/*
 * One-way converter that pulls the SelectedItem out of a SelectedItemChangedEventArgs; ConvertBack
 * always throws NotSupportedException.
 */
using System;
using Xamarin.Forms;

namespace Peldavik.Xamarin.UIControls.Converters
{
    // Generic converter which converts a 'SelectedItemChangedEventArgs' into the underlying value 
    // 'SelectedItem'.
    public class SelectedItemEventArgsToSelectedItemConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null value or any other type turns the as-cast into null, and reading SelectedItem
            // then throws NullReferenceException.
            return (value as SelectedItemChangedEventArgs).SelectedItem;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
