/*
 * Drives the popup through its bindable properties and named parts. Visibility follows
 * ControlIsVisible, and the footer buttons follow ControlType and pass their own text to
 * ControlButtonClickedCommand. A background tap closes the popup only when
 * ControlCloseWhenBackgroundClicked is set.
 */
using System.Collections.Generic;
using Peldavik.Xamarin.UIControls.Enums.PeldavikPopup;
using Peldavik.Xamarin.UIControls.PELDAVIKControls;
using Xamarin.Forms;
using Xunit;
using static UIControls.Tests.Gestures;

namespace UIControls.Tests
{
    [Collection("Forms")]
    public class PopupTests
    {
        [Fact]
        public void PopupShowsWithControlIsVisibleAndItsButtonsRunTheCommand()
        {
            var clicked = new List<object>();
            var popup = new PeldavikPopup
            {
                ControlType = PopupType.TwoButton,
                ControlButtonOneText = "OK",
                ControlButtonTwoText = "Cancel",
                ControlButtonClickedCommand = new Command(p => clicked.Add(p))
            };
            // A new popup stays hidden even with its buttons configured; only ControlIsVisible
            // shows it.
            Assert.False(popup.IsVisible);

            popup.ControlIsVisible = true;
            Assert.True(popup.IsVisible);
            popup.FindByName<Button>("btnOne").SendClicked();
            popup.FindByName<Button>("btnTwo").SendClicked();
            // Each button hands its text to the shared command as the parameter, which is how a
            // caller tells the two apart.
            Assert.Equal(new object[] { "OK", "Cancel" }, clicked);

            popup.ControlIsVisible = false;
            Assert.False(popup.IsVisible);
        }

        [Fact]
        public void FooterButtonsFollowThePopupType()
        {
            var popup = new PeldavikPopup { ControlType = PopupType.SingleButton };
            Assert.True(popup.FindByName<Button>("btnOne").IsVisible);
            Assert.False(popup.FindByName<Button>("btnTwo").IsVisible);
            popup.ControlType = PopupType.NoButton;
            Assert.False(popup.FindByName<Button>("btnOne").IsVisible);
        }

        [Fact]
        public void BackgroundTapClosesOnlyWhenControlCloseWhenBackgroundClicked()
        {
            var popup = new PeldavikPopup { ControlIsVisible = true, ControlAnimationDirection = PopupAnimationDirection.Left };
            var background = popup.FindByName<Grid>("popupBackground");

            Tap(background);
            // With the flag off, a background tap leaves the popup open.
            Assert.True(popup.ControlIsVisible);

            popup.ControlCloseWhenBackgroundClicked = true;
            // A tap on the body must not count as a background tap, even with the flag on.
            Tap(popup.FindByName<Frame>("popupBody"));
            Assert.True(popup.ControlIsVisible);
            Tap(background);
            Assert.False(popup.ControlIsVisible);
            Assert.False(popup.IsVisible);
        }
    }
}
