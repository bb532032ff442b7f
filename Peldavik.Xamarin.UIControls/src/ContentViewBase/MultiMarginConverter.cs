using System;
using System.Globalization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Peldavik.Xamarin.UIControls.ContentViewBase
{
    /// <summary>
    /// Takes a margin and whether the view's margin is set; keeps only the sides flagged 1 here,
    /// and gives no margin when it is not set.
    /// </summary>
    public class MultiMarginConverter : IMultiValueConverter, IMarkupExtension<MultiMarginConverter>
    {
        public double Left { get; set; }
        public double Top { get; set; }
        public double Right { get; set; }
        public double Bottom { get; set; }

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values == null || values.Length < 2 || !(values[0] is Thickness margin) || !(values[1] is bool isSet) || !isSet)
            {
                return new Thickness(0);
            }
            return new Thickness(margin.Left * Left, margin.Top * Top, margin.Right * Right, margin.Bottom * Bottom);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        public MultiMarginConverter ProvideValue(IServiceProvider serviceProvider) => this;

        object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider) => this;
    }
}
