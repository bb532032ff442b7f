/*
 * Tests two buttons. Each tap on the radio button's image stack flips ControlIsChecked and swaps
 * the selected and unselected images, running the command. The draggable button derives its frame
 * and image sizes from ControlCornerRadius and briefly dims its frame on tap.
 */
using System.Threading.Tasks;
using Peldavik.Xamarin.UIControls;
using Peldavik.Xamarin.UIControls.PELDAVIKControls;
using Xamarin.Forms;
using Xunit;
using static UIControls.Tests.Gestures;

namespace UIControls.Tests
{
    [Collection("Forms")]
    public class RadioAndDraggableButtonTests
    {
        [Fact]
        public void RadioTapTogglesTheStateAndTheImageAndRunsTheCommand()
        {
            var ran = 0;
            var radio = new PELDAVIKRadioButton { ControlSelectionTappedCommand = new Command(() => ran++) };
            var selected = radio.FindByName<Image>("ControlSelectedImage");
            var unselected = radio.FindByName<Image>("ControlUnselectedImage");
            var stack = radio.FindByName<StackLayout>("ImageStack");

            Tap(stack);
            Assert.True(radio.ControlIsChecked);
            Assert.True(selected.IsVisible);
            Assert.False(unselected.IsVisible);
            // The command count is checked only after the first tap.
            Assert.Equal(1, ran);

            Tap(stack);
            Assert.False(radio.ControlIsChecked);
            Assert.True(unselected.IsVisible);
            Assert.False(selected.IsVisible);
        }

        [Fact]
        public async Task DraggableButtonSizesFromTheRadiusAndDimsOnTap()
        {
            var taps = 0;
            var button = new PELDAVIKDraggableButton { ControlCornerRadius = 30, ControlTapCommand = new Command(() => taps++) };
            var frame = button.FindByName<Frame>("outerFrame");
            Assert.Equal(30f, frame.CornerRadius);
            // Frame width is twice the radius: radius 30 gives 60.
            Assert.Equal(60, frame.WidthRequest);
            Assert.Equal(40, button.FindByName<Image>("imgSource").HeightRequest);

            // The restore follows after a delay, so the dimming is recorded as it happens.
            var opacities = new System.Collections.Generic.List<double>();
            frame.PropertyChanged += (s, e) => { if (e.PropertyName == nameof(Frame.Opacity)) opacities.Add(frame.Opacity); };
            Tap(frame);
            Assert.Equal(1, taps);
            // Waits until the opacity is back to 1, then checks that the first recorded change was
            // the dim to 0.7.
            await Until(() => frame.Opacity == 1);
            Assert.Equal(0.7, opacities[0]);
        }
    }
}
