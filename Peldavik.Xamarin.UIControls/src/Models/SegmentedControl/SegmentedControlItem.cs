using Xamarin.Forms;

namespace Peldavik.Xamarin.UIControls.Models.SegmentedControl
{
    /// <summary>
    /// Each segment shows an SVG icon, text, or both.
    /// </summary>
    public class SegmentedControlItem
    {
        /// <summary>
        /// Icon image for segments.
        /// </summary>
        public string SvgIcon { get; set; }
        /// <summary>
        /// Text for segments.
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// Fill color for segment icons
        /// </summary>
        public string SvgFillColor { get; set; } = "#00A9E0";
    }
}
