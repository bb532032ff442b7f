namespace Peldavik.Xamarin.Interface.UIControls
{
    /// <summary>
    /// Marks the UIControls plug-in implementation.
    /// </summary>
    public interface IUIControls
    {
    }
}
