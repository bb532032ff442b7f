/*
 * Axes along which dragging is allowed; All is zero, so an unset field holds All.
 */
namespace Peldavik.Xamarin.UIControls.Enums
{
    public enum DragDirectionType
    {
        All,
        Vertical,
        Horizontal
    }
}
