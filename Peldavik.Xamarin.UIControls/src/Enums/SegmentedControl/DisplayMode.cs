/*
 * How segments are shown; Text is zero, up to HorizontalImageWithText at 3.
 */
namespace Peldavik.Xamarin.UIControls.Enums.SegmentedControl
{
    public enum DisplayMode
    {
        Text,
        Image,
        ImageWithText,
        HorizontalImageWithText
    }
}
