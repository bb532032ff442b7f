/*
 * Swipe movement direction: Close is zero and Open is one.
 */
namespace Peldavik.Xamarin.UIControls.PELDAVIKControls.PELDAVIKListViewControl.SwipeFeature
{
    public enum ScrollDirection
    {
        Close,
        Open
    }
}
