/*
 * Tests the signature, image-capture and floating-action-button components on the Forms stub
 * platform. Pages are built from XAML by Show and bound to anonymous view models, inner parts are
 * found by x:Name through Part, and taps fire a view's tap recognizers directly. Results that
 * arrive later are polled with WaitFor, so each assertion after it depends on the component
 * finishing within that wait.
 */
using System.Threading.Tasks;
using LorleVo.BaseControls;
using LorleVo.Models;
using LorleVo.Services;
using LorleVo.Components;
using LorleVo.Components.ImageCaptureControl;
using SignaturePad.Forms;
using SkiaSharp;
using Xamarin.Forms;
using Xunit;
using static LorleVo.Tests.Ui;

namespace LorleVo.Tests
{
    /// <summary>
    /// Joining the Forms collection makes xUnit build FormsFixture, which initialises the stub
    /// platform before any test here creates a view.
    /// </summary>
    [Collection("Forms")]
    public class CaptureTests
    {
        /// <summary>
        /// Hands out whatever Next holds and counts every request, so a test can set Next to null
        /// to see how the component treats an empty result.
        /// </summary>
        class Camera : IImageCapture
        {
            public ImageData Next;
            public int Calls;
            public Task<ImageData> TakePhotoAsync() { Calls++; return Task.FromResult(Next); }
        }

        [Fact]
        public void SignatureStrokeGivesPngAndClearIconClears()
        {
            byte[] fromCommand = null, fromEvent = null;
            var page = Show(@"<lv:SignatureComponent x:Name=""signature"" AutomationId=""sign"" StrokeCompleted=""{Binding Signed}"" />",
                new { Signed = new Command<byte[]>(b => fromCommand = b) });
            var signature = page.FindByName<SignatureComponent>("signature");
            signature.StrokeCompletedEvent += (s, e) => fromEvent = e.Data;
            var pad = Part<SignaturePadView>(signature, "signaturePad");
            // Each inner part's AutomationId is expected to be the outer id "sign", then "_sgc_",
            // then a part suffix.
            Assert.Equal("sign_sgc_signature_pad", pad.AutomationId);
            Assert.Equal("sign_sgc_clear_image", Part<ColoredSvgCachedImage>(signature, "ClearImage").AutomationId);

            // A single two-point stroke from (10,10) to (60,40) completes a stroke, which should
            // make the component produce image bytes.
            pad.AddStroke(new[] { new Point(10, 10), new Point(60, 40) });

            // WaitFor polls up to 200 times at 10 ms intervals, about two seconds, because the
            // bytes may arrive after the stroke call returns.
            Assert.True(WaitFor(() => fromEvent != null));
            // Same reference, not equal contents: the command and the event must receive one
            // shared array.
            Assert.Same(fromCommand, fromEvent);
            using (var bitmap = SKBitmap.Decode(fromEvent))
            {
                Assert.NotNull(bitmap);
                var middle = bitmap.GetPixel(bitmap.Width / 2, bitmap.Height / 2);
                // Alpha is forced to 255 before comparing, so only the stroke's RGB is checked
                // whatever transparency the decoded pixel has.
                Assert.Equal(new SKColor(0x19, 0x76, 0xD2), middle.WithAlpha(255)); // theme PrimaryColorDark
            }
            Tap(Part<ColoredSvgCachedImage>(signature, "ClearImage"));
            Assert.True(pad.IsBlank);
        }

        [Fact]
        public void ImageCaptureButtonAsksAppForPhotoNullChangesNothing()
        {
            var camera = new Camera { Next = new ImageData { FilePath = "/data/photo1.jpg" } };
            // DependencyService now resolves IImageCapture to this instance. The registration is
            // global, which is one reason these tests run one at a time.
            DependencyService.RegisterSingleton<IImageCapture>(camera);
            ImageCapturedEventArgs captured = null;
            var control = new ImageCaptureComponent { Text = "Take photo" };
            control.ImageCaptured += (s, e) => captured = e;
            var image = Part<LorleVo.Components.ImageComponent.ImageComponent>(control, "image");
            // The tap recognizer sits on the filled button's outline frame, so that frame is the
            // view to tap.
            var buttonFrame = Part<Frame>(Part<FilledButtonComponent>(control, "filledButton"), "ButtonOutlineFrame");

            Tap(buttonFrame);
            Assert.True(WaitFor(() => captured != null));
            Assert.Equal("/data/photo1.jpg", image.Source);
            Assert.Same(camera.Next, captured.Value);

            captured = null;
            // A null photo must raise no ImageCaptured and leave the image showing the previous
            // path.
            camera.Next = null;
            Tap(buttonFrame);
            // Two calls prove the second tap reached the camera, so the unchanged image is not the
            // result of a missed tap.
            Assert.Equal(2, camera.Calls);
            Assert.Null(captured);
            Assert.Equal("/data/photo1.jpg", image.Source);
        }

        [Fact]
        public void FloatingActionButtonPositionPlacesItTapRunsCommandAutomationIdReachesButton()
        {
            var fab = new FloatingActionButtonComponent { Position = LorleVo.Enums.FloatingActionButtonPositionEnum.TopLeft, AutomationId = "add" };
            // The layout only gives the button a parent. The assertions read the attached layout
            // properties back from the button itself.
            new AbsoluteLayout { Children = { fab } };
            Assert.Equal(AbsoluteLayoutFlags.PositionProportional, AbsoluteLayout.GetLayoutFlags(fab));
            // TopLeft gives proportional bounds (0.05, 0.05) with auto size.
            Assert.Equal(new Rectangle(0.05, 0.05, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize), AbsoluteLayout.GetLayoutBounds(fab));
            Assert.Equal("add", Part<FloatingActionButton>(fab, "floatingButton").AutomationId);

            object ran = null, sender = null;
            var page = Show(@"<AbsoluteLayout><lv:FloatingActionButtonComponent x:Name=""fab"" Text=""New"" ClickedCommand=""{Binding Add}"" ClickedCommandParameter=""{Binding Row}"" /></AbsoluteLayout>",
                new { Add = new Command<string>(row => ran = row), Row = "row 7" });
            var atDefault = page.FindByName<FloatingActionButtonComponent>("fab");
            atDefault.Clicked += (s, e) => sender = s;
            Assert.Equal(AbsoluteLayoutFlags.PositionProportional, AbsoluteLayout.GetLayoutFlags(atDefault));
            // With no Position set, the button sits at proportional (0.95, 0.95).
            Assert.Equal(new Rectangle(0.95, 0.95, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize), AbsoluteLayout.GetLayoutBounds(atDefault));
            var button = Part<FloatingActionButton>(atDefault, "floatingButton");
            Assert.Equal("New", button.Text);
            ((IButtonController)button).SendClicked();
            Assert.Equal("row 7", ran);
            Assert.Same(atDefault, sender);
        }
    }
}
