namespace Peldavik.Xamarin.UIControls.Enums
{
    /// <summary>
    /// Touch is zero, the value an unset field takes.
    /// </summary>
    public enum DragMode
    {
        Touch,
        LongPress
    }
}
