/*
 * Two sides for a card view indicator: Left is zero and Right is one.
 */
namespace Peldavik.Xamarin.UIControls.Enums.CardView
{
    public enum IndicatorDirection
    {
        Left,
        Right
    }
}
