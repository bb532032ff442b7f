/*
 * Where a radio button label sits; None is zero, so an unset field holds None.
 */
namespace Peldavik.Xamarin.UIControls.Enums.RadioButton
{
    public enum LabelPositionType
    {
        None,
        Top,
        Bottom,
        Left,
        Right
    }
}
