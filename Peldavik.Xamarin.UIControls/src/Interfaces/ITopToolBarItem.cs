/*
 * Contract for a toolbar item with a Name string and an Icon string.
 */
namespace Peldavik.Xamarin.UIControls.Interfaces
{
    public interface ITopToolBarItem
    {
        string Name { get; set; }
        string Icon { get; set; }
    }
}
