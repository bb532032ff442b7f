/*
 * Where stepper buttons sit; Right is zero, so an unset field holds Right.
 */
namespace Peldavik.Xamarin.UIControls.Enums.NumericStepper
{
    public enum StepButtonsAlignment
    {
        Right,
        Left,
        Both
    }
}
