/*
 * Names the button shapes; Default is zero, so an unset field holds Default.
 */
namespace Peldavik.Xamarin.UIControls.Enums
{
    public enum ButtonShapeEnum
    {
        Default,
        Circle,
        RoundedRectangle,
        Stadium,
        Superellipsed
    }
}
