using Xamarin.Forms;

namespace Peldavik.Xamarin.UIControls.PELDAVIKControls
{
    /// <summary>
    /// Icon size, stroke and fill colour for a button's icon, attached in XAML for a platform
    /// button renderer to draw the icon with (none in this library reads them).
    /// </summary>
    public static class ButtonHelper
    {
        public static readonly BindableProperty IconHeightProperty =
            BindableProperty.CreateAttached("IconHeight", typeof(int), typeof(ButtonHelper), 0);

        public static readonly BindableProperty IconWidthProperty =
            BindableProperty.CreateAttached("IconWidth", typeof(int), typeof(ButtonHelper), 0);

        public static readonly BindableProperty StrokeThicknessProperty =
            BindableProperty.CreateAttached("StrokeThickness", typeof(double), typeof(ButtonHelper), 0d);

        public static readonly BindableProperty ImageFillColorProperty =
            BindableProperty.CreateAttached("ImageFillColor", typeof(Color), typeof(ButtonHelper), Color.Default);

        public static int GetIconHeight(BindableObject view) => (int)view.GetValue(IconHeightProperty);
        public static int GetIconWidth(BindableObject view) => (int)view.GetValue(IconWidthProperty);
        public static double GetStrokeThickness(BindableObject view) => (double)view.GetValue(StrokeThicknessProperty);
        public static Color GetImageFillColor(BindableObject view) => (Color)view.GetValue(ImageFillColorProperty);
    }
}
