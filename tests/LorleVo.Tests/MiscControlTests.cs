/*
 * Checks the circle avatar, the badge view, the bottom sheet and the popup component, each built
 * in code and inspected through its inner views. The bottom sheet test registers a fixed display
 * through DependencyService before it creates the sheet, so the sheet's size is worked out from
 * that screen. The popup test creates an Application with a platform-enabled main page before it
 * opens any dialog. It then answers each dialog with PlatformStub.Choose while the returned task
 * is still waiting.
 */
using System.Linq;
using System.Threading.Tasks;
using LorleVo.BaseControls;
using LorleVo.Enums;
using LorleVo.Services;
using LorleVo.Components;
using LorleVo.Components.BottomSheetControl;
using LorleVo.Components.CircleAvatarControl;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Stub;
using Xunit;
using static LorleVo.Tests.Ui;

namespace LorleVo.Tests
{
    [Collection("Forms")]
    public class MiscControlTests
    {
        class Screen : IDeviceDisplay
        {
            /// <summary>
            /// The screen is 1080 by 1600 pixels at density 2 in portrait; the bottom sheet height
            /// asserted below comes from these numbers.
            /// </summary>
            public DisplayInfo MainDisplayInfo => new DisplayInfo(1080, 1600, 2, DisplayOrientation.Portrait, DisplayRotation.Rotation0);
        }

        [Fact]
        public void CircleAvatarAndBadgeSizesAndVisibility()
        {
            // Radius 30 gives an inner frame 60 high. The outer frame adds one unit on each side,
            // so it is 62 wide with a corner radius of 31.
            var avatar = new CircleAvatarComponent { Radius = 30, Text = "AL" };
            Assert.Equal(60, Part<Frame>(avatar, "innerFrame").HeightRequest);
            Assert.Equal(62, Part<Frame>(avatar, "outerFrame").WidthRequest);
            Assert.Equal(31, Part<Frame>(avatar, "outerFrame").CornerRadius);
            avatar.ImageSource = "face.png";
            Assert.True(Part<ColoredSvgCachedImage>(avatar, "imgBackground").IsVisible);
            avatar.ImageSource = null;
            // With neither an image nor text, both the image and the initials label are hidden.
            avatar.Text = "";
            Assert.False(Part<ColoredSvgCachedImage>(avatar, "imgBackground").IsVisible);
            Assert.False(Part<Label>(avatar, "lblText").IsVisible);

            var badge = new BadgeView { BadgeType = BadgeType.Text };
            // A text badge with no text stays hidden until BadgeText is set.
            Assert.False(badge.IsVisible);
            badge.BadgeText = "7";
            Assert.True(badge.IsVisible);
            // The badge is itself a Frame whose ContentView holds either the label or the image.
            Assert.Equal("7", ((Label)((ContentView)((Frame)badge).Content).Content).Text);
            badge.BadgeImagePath = "custom.svg";
            badge.BadgeIcon = BadgeIconImageType.Custom;
            // The custom path and icon are set before the type switches to Image, and the image
            // then loads that file.
            badge.BadgeType = BadgeType.Image;
            var icon = (ColoredSvgCachedImage)((ContentView)((Frame)badge).Content).Content;
            Assert.Equal("custom.svg", ((FileImageSource)icon.Source).File);
            badge.BadgeIcon = BadgeIconImageType.Busy;
            // Busy and Available switch to UriImageSources whose addresses contain these file
            // names.
            Assert.Contains("correct_icon.png", Source((Frame)badge));
            badge.BadgeIcon = BadgeIconImageType.Available;
            Assert.Contains("available_icon.png", Source((Frame)badge));
        }

        /// <summary>
        /// Reads the address of the badge image through the same Frame, ContentView and image
        /// nesting.
        /// </summary>
        static string Source(Frame badge) => ((UriImageSource)((ColoredSvgCachedImage)((ContentView)badge.Content).Content).Source).Uri.OriginalString;

        [Fact]
        public void BottomSheetSlidesUpHalfScreenCloseTapHides()
        {
            DependencyService.RegisterSingleton<IDeviceDisplay>(new Screen());
            var sheet = new BottomSheetComponent { IsVisible = false, Content = new Label { Text = "Filters" } };
            var frame = Part<Frame>(sheet, "frameView");
            // Half the screen in device units: 1600 pixels / density 2 = 800, and half of that is
            // 400.
            Assert.Equal(400, frame.HeightRequest);
            Assert.Equal("Filters", ((Label)frame.Content).Text);

            sheet.IsVisible = true;
            // Showing the sheet starts it below its final place, and it slides up until
            // TranslationY reaches 0.
            Assert.True(frame.TranslationY > 0);
            Assert.True(WaitFor(() => frame.TranslationY == 0));

            // The single BoxView in the sheet closes it when tapped.
            Tap(sheet.Children.OfType<BoxView>().Single());
            Assert.False(sheet.IsVisible);
        }

        [Fact]
        public async Task PopupAlertConfirmAndActionSheetAnsweredOnThePhone()
        {
            // The Application is not stored; only creating it with a platform-enabled main page is
            // needed before the popup opens dialogs.
            new Application { MainPage = new ContentPage { IsPlatformEnabled = true } };
            var popup = new PopupComponent();

            var alert = popup.DisplayAlertAsync("Saved", "Your data is saved", "OK");
            // The alert is still open here, as the last open dialog, and the task finishes only
            // after Choose answers it.
            Assert.Equal("Your data is saved", PlatformStub.OpenDialogs.Last().Message);
            PlatformStub.Choose("OK");
            await alert;

            var confirm = popup.DisplayAlertAsync("Delete", "Delete it?", "Yes", "No");
            // Choosing the second button, "No", makes the confirm result false.
            PlatformStub.Choose("No");
            Assert.False(await confirm);

            var sheet = popup.DisplayActionSheetAsync("Share", "Cancel", " ", "Mail", "Chat");
            // The " " argument adds no button; the other buttons come first and Cancel comes last.
            Assert.Equal(new[] { "Mail", "Chat", "Cancel" }, PlatformStub.OpenDialogs.Last().Buttons);
            PlatformStub.Choose("Chat");
            Assert.Equal("Chat", await sheet);
        }
    }
}
