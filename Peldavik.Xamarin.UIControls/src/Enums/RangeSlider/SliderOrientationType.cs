/*
 * Range slider orientation: Horizontal is zero and Vertical is one.
 */
namespace Peldavik.Xamarin.UIControls.Enums.RangeSlider
{
    public enum SliderOrientationType
    {
        Horizontal,
        Vertical
    }
}
