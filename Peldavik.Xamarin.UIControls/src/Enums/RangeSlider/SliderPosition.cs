/*
 * Which end of a range slider is meant: Start is zero and End is one.
 */
namespace Peldavik.Xamarin.UIControls.Enums.RangeSlider
{
    public enum SliderPosition
    {
        Start,
        End
    }
}
