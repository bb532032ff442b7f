/*
 * Two swipe directions for a card view: Left is zero and Right is one.
 */
namespace Peldavik.Xamarin.UIControls.Enums.CardView
{
    public enum SwipeDirection
    {
        Left,
        Right
    }
}
