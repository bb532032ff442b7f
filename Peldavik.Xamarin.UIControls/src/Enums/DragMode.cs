namespace Peldavik.Xamarin.UIControls.Enums
{
    /// <summary>
    /// Touch is zero, the value an unset field takes.
    /// </summary>
    public enum DragMode
    {
        Touch,
        LongPress,
        /// <summary>
        /// The Android renderer's name for Touch: the drag starts on touch-down.
        /// </summary>
        Normal = Touch
    }
}
