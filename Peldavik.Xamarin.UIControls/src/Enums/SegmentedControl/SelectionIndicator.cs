/*
 * Segment selection styles from Border (0) to Highlight (4); the trailing comma adds no member.
 */
namespace Peldavik.Xamarin.UIControls.Enums.SegmentedControl
{
    public enum SelectionIndicator
    {
        Border,
        Fill,
        TopPlacement,
        BottomPlacement,
        Highlight,
    }
}
