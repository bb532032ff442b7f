/*
 * Popup button layouts, numbered from NoButton (0) to Custom (3).
 */
namespace Peldavik.Xamarin.UIControls.Enums.PeldavikPopup
{
    public enum PopupType
    {
        NoButton,
        SingleButton,
        TwoButton,
        Custom
    }
}
