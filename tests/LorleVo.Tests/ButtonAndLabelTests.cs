/*
 * Exercises the filled, outline and text buttons and the label component. Each test builds a
 * control in code, reaches its named inner views through Part, drives them with Tap and WaitFor
 * from the shared Ui helpers, and then reads those inner views directly. Because of that, renaming
 * an inner part breaks these tests even when nothing visible changes. The "Forms" collection keeps
 * xUnit from running these tests in parallel with the other tests in that collection, which share
 * the theme and Forms setup.
 */
using System;
using System.Linq;
using LorleVo.BaseControls;
using LorleVo.Enums;
using LorleVo.Components;
using LorleVo.Theme;
using Lottie.Forms;
using Xamarin.Forms;
using Xunit;
using static LorleVo.Tests.Ui;

namespace LorleVo.Tests
{
    [Collection("Forms")]
    public class ButtonAndLabelTests
    {
        /// <summary>
        /// Converts a theme entry into a Color, so each expected colour follows whatever hex string
        /// the shared theme holds for that key.
        /// </summary>
        static Color Theme(ThemeColorName key) => Color.FromHex(BaseControl.BaseTheme[key]);

        [Fact]
        public void FilledButtonTapDimsRestoresAndClicksCardPlaysAnimation()
        {
            var clicks = 0;
            // IsAllCaps should make the inner label show "SAVE" for "save", and IsCard adds the
            // tap animation that is checked further down.
            var button = new FilledButtonComponent { IsAllCaps = true, Text = "save", IsCard = true };
            button.ButtonClicked += (s, e) => clicks++;
            var frame = Part<Frame>(button, "ButtonOutlineFrame");
            var grid = Part<Grid>(button, "ParentGrid");
            var animation = Part<AnimationView>(button, "animationView");

            Assert.Equal("SAVE", Part<Label>(button, "CentralLabel").Text);
            Assert.Equal(Theme(ThemeColorName.PrimaryColorBrightness), Part<Label>(button, "CentralLabel").TextColor);

            // The restore runs on a timer and the content comes back when the animation finishes,
            // so what the tap showed is recorded as it happens.
            var opacities = new System.Collections.Generic.List<double>();
            var played = false;
            // Opacity changes are recorded in order, so opacities.First() is the dimmed value the
            // tap set, even after the timer has put it back to 1.
            frame.PropertyChanged += (s, e) => { if (e.PropertyName == nameof(Frame.Opacity)) opacities.Add(frame.Opacity); };
            // played turns true if, at any change on the grid, the content was hidden while the
            // animation view was shown; the |= keeps it true once seen.
            grid.PropertyChanged += (s, e) => played |= !grid.IsVisible && animation.IsVisible;

            Tap(frame);
            Assert.Equal(1, clicks);
            // Waits until the button is back at rest: full opacity, content shown and animation
            // hidden.
            Assert.True(WaitFor(() => frame.Opacity == 1 && grid.IsVisible && !animation.IsVisible));
            Assert.Equal(0.7, opacities.First());
            Assert.True(played);
            // Once the press is over, the frame background has to match the button's Color again.
            Assert.Equal(button.Color, frame.BackgroundColor);
        }

        [Fact]
        public void ButtonsIconPositionFillOptionsColoursAndIds()
        {
            var outline = new OutlineButtonComponent { Text = "Go" };
            var icon = Part<ColoredSvgCachedImage>(outline, "LeadingImage");
            Assert.Equal(Theme(ThemeColorName.ButtonColor), Part<Label>(outline, "CentralLabel").TextColor);
            outline.TextColor = Color.Red;
            Assert.Equal(Color.Red, Part<Label>(outline, "CentralLabel").TextColor);

            outline.IconPosition = Position.Trailing;
            Assert.True(icon.IsVisible);
            // Trailing puts the icon in grid column 2, after the text; the text button below with
            // Leading uses column 0.
            Assert.Equal(2, Grid.GetColumn(icon));
            outline.IconPosition = Position.None;
            Assert.False(icon.IsVisible);

            // FillParent maps to FillAndExpand and WrapContent to CenterAndExpand on the control's
            // own HorizontalOptions.
            outline.FillOptions = FillOptions.FillParent;
            Assert.Equal(LayoutOptions.FillAndExpand, outline.HorizontalOptions);
            outline.FillOptions = FillOptions.WrapContent;
            Assert.Equal(LayoutOptions.CenterAndExpand, outline.HorizontalOptions);

            outline.IsCard = true;
            Tap(Part<Frame>(outline, "OutlineFrame"));
            // Right after the tap on a card button the animation is running, and later the label
            // comes back and the animation view hides.
            Assert.True(Part<AnimationView>(outline, "animationView").IsAnimating);
            Assert.True(WaitFor(() => Part<Label>(outline, "CentralLabel").IsVisible && !Part<AnimationView>(outline, "animationView").IsVisible));

            var text = new TextButtonComponent { Text = "Skip", IconPosition = Position.Leading, AutomationId = "skip" };
            var clicked = false;
            text.ButtonClicked += (s, e) => clicked = true;
            // The inner grid's AutomationId comes from the control's: "skip" becomes
            // "skip_btn_content_wrap_view".
            Assert.Equal("skip_btn_content_wrap_view", Part<Grid>(text, "ParentGrid").AutomationId);
            Assert.Equal(0, Grid.GetColumn(Part<ColoredSvgCachedImage>(text, "LeadingImage")));
            Tap(Part<Grid>(text, "ParentGrid"));
            Assert.True(clicked);
            text.TextColor = Color.Red;
            Assert.Equal(Color.Red, Part<Label>(text, "CentralLabel").TextColor);

            // The shape sets the corners once the frame has its height.
            var square = Part<Frame>(new OutlineButtonComponent { Shape = ButtonShape.Rectangle }, "OutlineFrame");
            // Layout gives the frame a height of 30. Rectangle keeps the corners at 0, while
            // Stadium uses half the height, 30 / 2 = 15.
            square.Layout(new Rectangle(0, 0, 100, 30));
            Assert.Equal(0, square.CornerRadius);
            var pill = Part<Frame>(new FilledButtonComponent { Shape = ButtonShape.Stadium }, "ButtonOutlineFrame");
            pill.Layout(new Rectangle(0, 0, 100, 30));
            Assert.Equal(15, pill.CornerRadius);

            // A page with an all-caps button bound to a caption not set yet loads.
            Show(@"<lv:OutlineButtonComponent IsAllCaps=""True"" Text=""{Binding Caption}"" />", new { Caption = (string)null });
        }

        [Fact]
        public void LabelShowsTextWithOverflowAndAlignment()
        {
            // Ellipse with one line should become tail truncation on the inner label, and Clip
            // should become NoWrap.
            var label = new LabelComponent { Text = "A long title", HorizontalTextAlignment = TextAlignment.Center, MaxLines = 1, OverflowOptions = TextOverflow.Ellipse };
            var inner = Part<Label>(label, "CentralLabel");
            Assert.Equal("A long title", inner.Text);
            Assert.Equal(TextAlignment.Center, inner.HorizontalTextAlignment);
            Assert.Equal(1, inner.MaxLines);
            Assert.Equal(LineBreakMode.TailTruncation, inner.LineBreakMode);
            label.OverflowOptions = TextOverflow.Clip;
            Assert.Equal(LineBreakMode.NoWrap, inner.LineBreakMode);
            // The two arguments are joined in reverse order with a fixed suffix: ("cb", "terms")
            // gives "terms_cb_text".
            label.SetAutomationId("cb", "terms");
            Assert.Equal("terms_cb_text", inner.AutomationId);
        }
    }
}
