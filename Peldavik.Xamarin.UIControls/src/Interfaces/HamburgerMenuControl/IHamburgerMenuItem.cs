/*
 * Contract for one hamburger menu item: an image source, a MenuItem string, and a collapse flag
 * with its own image source.
 */
namespace Peldavik.Xamarin.UIControls.Interfaces.HamburgerMenuControl
{
    public interface IHamburgerMenuItem
    {
        string ImageSource { get; set; }
        string MenuItem { get; set; }
        bool IsCollapseRequired { get; set; }
        string CollapseImageSource { get; set; }
    }
}
