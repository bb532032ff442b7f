/*
 * Builds a TabButton directly with fixed constructor values and checks how taps, state updates,
 * colour updates and the display mode change its named parts.
 */
using Peldavik.Xamarin.UIControls.Enums.SegmentedControl;
using Peldavik.Xamarin.UIControls.PELDAVIKControls;
using Xamarin.Forms;
using Xunit;

namespace UIControls.Tests
{
    [Collection("Forms")]
    public class TabButtonTests
    {
        /// <summary>
        /// Tests differ only in selection indicator and display mode; they expect Color.Red as the
        /// selected background and Color.White as the unselected one.
        /// </summary>
        static TabButton Create(SelectionIndicator indicator, DisplayMode mode = DisplayMode.ImageWithText) =>
            new TabButton("Home", "home.svg", "#00A9E0", 1, Color.Red, Color.White, false, indicator,
                mode, 14, null, FontAttributes.None, new CornerRadius(4), true);

        [Fact]
        public void TapSelectsTheTabAndRaisesTabButtonClicked()
        {
            var tab = Create(SelectionIndicator.Fill);
            var view = tab.FindByName<Grid>("TabButtonView");
            var label = tab.FindByName<Label>("TabLabelView");
            Assert.Equal(Color.White, view.BackgroundColor);
            var clicked = 0;
            tab.TabButtonClicked += (s, e) => clicked++;

            Gestures.Tap(view);

            Assert.Equal(1, clicked);
            Assert.Equal(Color.Red, view.BackgroundColor);
            Assert.Equal(Color.White, label.TextColor);
            Assert.Equal(4f, tab.FindByName<Frame>("TabFrame").CornerRadius);
            Assert.True(tab.FindByName<BoxView>("VerticalSeparator").IsVisible);
        }

        [Fact]
        public void UpdateTabButtonStateAndColorsSwitchTheLook()
        {
            var tab = Create(SelectionIndicator.BottomPlacement);
            var indicator = tab.FindByName<BoxView>("HorizontalIndicatorBottom");

            // State 1 shows the bottom indicator and state 0 hides it.
            tab.UpdateTabButtonState(1);
            Assert.True(indicator.IsVisible);
            tab.UpdateTabButtonState(0);
            Assert.False(indicator.IsVisible);

            tab.UpdateTabButtonColors(Color.Green, Color.Black);
            Assert.Equal(Color.Green, indicator.Color);
            Assert.Equal(Color.Black, tab.FindByName<Grid>("TabButtonView").BackgroundColor);
            // The SVG colour "#00A9E0" given to the constructor maps to the new selected colour as
            // lowercase hex without '#', Green being 008000.
            Assert.Equal("008000", tab.FindByName<FFImageLoading.Svg.Forms.SvgCachedImage>("TabImageSource").ReplaceStringMap["#00A9E0"]);
        }

        [Fact]
        public void HorizontalModeShowsOnlyTheHorizontalRow()
        {
            // In horizontal mode the horizontal row replaces the framed layout, and the Border
            // indicator shows the right border line.
            var tab = Create(SelectionIndicator.Border, DisplayMode.HorizontalImageWithText);
            Assert.True(tab.FindByName<StackLayout>("HorizontalImageWithText").IsVisible);
            Assert.False(tab.FindByName<Frame>("TabFrame").IsVisible);
            Assert.True(tab.FindByName<BoxView>("RightBorder").IsVisible);
        }
    }
}
