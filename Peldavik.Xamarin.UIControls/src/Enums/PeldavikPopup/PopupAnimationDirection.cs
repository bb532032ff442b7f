/*
 * Popup animation kinds; None is zero, so an unset field holds None.
 */
namespace Peldavik.Xamarin.UIControls.Enums.PeldavikPopup
{
    public enum PopupAnimationDirection
    {
        None,
        Left,
        Right,
        Top,
        Bottom,
        Fade
    }
}
