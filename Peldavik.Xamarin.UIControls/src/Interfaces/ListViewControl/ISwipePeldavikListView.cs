/*
 * Extends the list row contract with two visibility flags for swipe options.
 */
namespace Peldavik.Xamarin.UIControls.Interfaces.ListViewControl
{
    public interface ISwipePeldavikListView : IPeldavikListView
    {
        bool Option1Visible { get; set; }
        bool Option2Visible { get; set; }
    }
}
