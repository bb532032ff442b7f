/*
 * Nine anchor spots in a three-by-three grid, numbered row by row from TopLeft (0) to BottomRight
 * (8), with MiddleCenter at 4.
 */
namespace Peldavik.Xamarin.UIControls.Enums.DraggableView
{
    public enum Position
    {
        TopLeft,
        TopCenter,
        TopRight,
        MiddleLeft,
        MiddleCenter,
        MiddleRight,
        BottomLeft,
        BottomCenter,
        BottomRight
    }
}
