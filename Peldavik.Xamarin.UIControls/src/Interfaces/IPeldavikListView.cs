/*
 * Contract for a list row: image URL, title, short name and description strings.
 */
namespace Peldavik.Xamarin.UIControls.Interfaces
{
    public interface IPeldavikListView
    {
        string ImageUrl { get; set; }
        string Title { get; set; }
        string ShortName { get; set; }
        string Description { get; set; }
    }
}
