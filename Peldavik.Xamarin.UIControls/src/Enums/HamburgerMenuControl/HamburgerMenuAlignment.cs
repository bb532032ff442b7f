/*
 * Side the hamburger menu is aligned to; Left is zero, so an unset field holds Left.
 */
namespace Peldavik.Xamarin.UIControls.Enums.HamburgerMenuControl
{
    public enum HamburgerMenuAlignment
    {
        Left,
        Right
    }
}
