/*
 * Checks how the range slider maps handle positions to values in horizontal and vertical layout.
 * Create shows a slider ranging 20 to 120 with 4 intervals and waits for its ticks and labels.
 * Drag replays a handle move by setting the static position fields of the slider view type between
 * DragStarted and DragRunning.
 */
using System.Threading.Tasks;
using Peldavik.Xamarin.UIControls.Enums.RangeSlider;
using Peldavik.Xamarin.UIControls.PELDAVIKControls.RangeSliderControl;
using Xamarin.Forms;
using Xunit;
using static UIControls.Tests.Gestures;
using Slider = Peldavik.Xamarin.UIControls.PELDAVIKControls.RangeSliderControl.PeldavikDraggableSliderView;

namespace UIControls.Tests
{
    [Collection("Forms")]
    public class RangeSliderTests
    {
        static async Task<PeldavikRangeSlider> Create(SliderOrientationType orientation)
        {
            var slider = new PeldavikRangeSlider
            {
                ControlOrientation = orientation,
                ControlMinimumValue = 20,
                ControlMaximumValue = 120,
                ControlNumberOfIntervals = 4,
                ControlIsSelectedRangeVisible = true
            };
            Show(slider, 320, 200);
            // 5 fixed parts, then 5 ticks and 5 value labels once the control has measured itself.
            await Until(() => ((AbsoluteLayout)slider.Content).Children.Count == 15);
            return slider;
        }

        /// <summary>What the renderer does while a finger moves a handle.</summary>
        static void Drag(PeldavikDraggableSliderView node, int x, int y)
        {
            node.DragStarted();
            Slider.Xvalue = x;
            Slider.Yvalue = y;
            Slider.IsSliding = true;
            node.DragRunning();
            node.DragEnded();
        }

        [Fact]
        public async Task HorizontalDragMapsTheHandlesOverTheTrack()
        {
            var slider = await Create(SliderOrientationType.Horizontal);
            var label = Part<Label>(slider, "SelectedDataDisplayLabel");
            Assert.Equal("20 - 120", label.Text);
            Assert.Equal(296, Slider.EndXvalue);

            var first = Part<PeldavikDraggableSliderView>(slider, "FirstSliderNode");
            // 148 of the 296-unit track is half, so the low value becomes 20 + 0.5 × 100 = 70 and
            // the handle rests at x 148.
            Drag(first, 148, 0);
            Assert.Equal(70, slider.ControlMinimumSelectedValue);
            Assert.Equal("70 - 120", label.Text);
            Assert.Equal(148, first.X + first.TranslationX);

            // The second handle dragged below the first stops at the low value.
            Drag(Part<PeldavikDraggableSliderView>(slider, "SecondSliderNode"), 74, 0);
            // A drop at 74 would give 20 + 0.25 × 100 = 45, below the low value, so the high value
            // is held at 70.
            Assert.Equal(70, slider.ControlMaximumSelectedValue);
            Assert.Equal("70 - 70", label.Text);
        }

        [Fact]
        public async Task VerticalDragCountsUpFromTheBottom()
        {
            var slider = await Create(SliderOrientationType.Vertical);
            var label = Part<Label>(slider, "SelectedDataDisplayLabel");
            Assert.Equal(176, Slider.StartYvalue);

            // Vertical positions count up from StartYvalue 176: y 88 is (176 − 88) / 176 = 0.5 of
            // the track, giving 70 for the high handle.
            Drag(Part<PeldavikDraggableSliderView>(slider, "SecondSliderNode"), 0, 88);
            Assert.Equal(70, slider.ControlMaximumSelectedValue);
            Assert.Equal("20 - 70", label.Text);

            // y 44 would give 0.75, i.e. 95, above the high value 70, so the low handle is held at
            // 70.
            Drag(Part<PeldavikDraggableSliderView>(slider, "FirstSliderNode"), 0, 44);
            Assert.Equal(70, slider.ControlMinimumSelectedValue);
            Assert.Equal("70 - 70", label.Text);
        }
    }
}
