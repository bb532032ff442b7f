/*
 * Swipe row states: Closed (0), Opened (1) and Moving (2).
 */
namespace Peldavik.Xamarin.UIControls.PELDAVIKControls.PELDAVIKListViewControl.SwipeFeature
{
    public enum ScrollState
    {
        Closed,
        Opened,
        Moving
    }
}
