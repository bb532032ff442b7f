namespace Peldavik.Xamarin.UIControls.Enums
{
    /// <summary>
    /// Postion of icon
    /// </summary>
    public enum ElementPositionEnum
    {
        /// <summary>
        /// None comes last, so an unset field is Start, not None.
        /// </summary>
        Start,
        End,
        None
    }
}
