using Application = Android.App.Application;
using Android.Graphics.Drawables;
using Android.Views;
using LorleVo.CustomRenderer;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xamarin.Forms.Platform.Stub;
using Xunit;
using static AndroidRenderers.Tests.UIControlsRendererTests;

namespace AndroidRenderers.Tests
{
    /// <summary>LorleVo's Android renderers, on the Android stand-in (density 2).</summary>
    public class LorleVoRendererTests
    {
        public LorleVoRendererTests() => PlatformStub.Init();

        /// <summary>
        /// Unwraps the track: the state list's first state, that layer list's first layer, then the
        /// inset's inner gradient, whose default colour is read as ARGB. If the renderer nests the
        /// drawables any other way, one of the casts throws.
        /// </summary>
        static int TrackColor(Drawable track)
        {
            var layer = (LayerDrawable)((StateListDrawable)track).GetStateDrawable(0);
            return ((GradientDrawable)((InsetDrawable)layer.GetDrawable(0)).Drawable).Color.DefaultColor;
        }

        [Fact]
        public void TrackIsDrawnInOnColorAndRebuiltWhenItChanges()
        {
            var toggle = new CustomSwitch { OnColor = Color.Red };
            var renderer = Assert.IsType<CustomswitchRenderer>(Platform.CreateRendererWithContext(toggle, Application.Context));
            Assert.Equal(Color.Red.ToAndroid().ToArgb(), TrackColor(renderer.Control.TrackDrawable));

            // Changing OnColor after the renderer exists must rebuild the track, so the next
            // assert reads the drawable again through renderer.Control.
            toggle.OnColor = Color.Blue;

            Assert.Equal(Color.Blue.ToAndroid().ToArgb(), TrackColor(renderer.Control.TrackDrawable));
        }

        /// <summary>
        /// All three touches keep x at 0 and the Down is at y 0, so distance is the whole downward
        /// drag. The renderer is returned so callers can read its fields.
        /// </summary>
        static SwipeRefreshCollectionViewRenderer Pull(SwipeRefreshCollectionView list, float distance)
        {
            var renderer = Assert.IsType<SwipeRefreshCollectionViewRenderer>(Platform.CreateRendererWithContext(list, Application.Context));
            renderer.DispatchTouchEvent(Touch(MotionEventActions.Down, 0, 0));
            renderer.DispatchTouchEvent(Touch(MotionEventActions.Move, 0, distance));
            renderer.DispatchTouchEvent(Touch(MotionEventActions.Up, 0, distance));
            return renderer;
        }

        /// <summary>Slop 16 px (8 dp), then half the pull counts; 128 px (64 dp) triggers.</summary>
        [Fact]
        public void PullPastTheThresholdRefreshesOnceAndKeepsIsRefreshingInStep()
        {
            int runs = 0;
            var list = new SwipeRefreshCollectionView { PullToRefreshCommand = new Command(() => runs++) };
            // A pull of 800 px gives (800 - 16) / 2 = 392 px, well past 128, so the command runs
            // exactly once.
            var renderer = Pull(list, 800);

            Assert.Equal(1, runs);
            Assert.True(list.IsRefreshing);
            Assert.True(renderer.mProgress.IsRunning);

            // Clearing IsRefreshing from the Forms side stops the spinner and hides the circle.
            // Setting it again below sets the renderer's flag but must not run the command a
            // second time.
            list.IsRefreshing = false;
            Assert.False(renderer.mRefreshing);
            Assert.False(renderer.mProgress.IsRunning);
            Assert.Equal(ViewStates.Gone, renderer.mCircleView.Visibility);

            list.IsRefreshing = true;
            Assert.True(renderer.mRefreshing);
            Assert.Equal(1, runs);
        }

        [Fact]
        public void ShortPullDoesNotRefresh()
        {
            int runs = 0;
            var list = new SwipeRefreshCollectionView { PullToRefreshCommand = new Command(() => runs++) };
            var renderer = Pull(list, 200);   // (200 - 16) / 2 = 92 px, under 128

            Assert.Equal(0, runs);
            Assert.False(list.IsRefreshing);
            // After a short pull the circle returns to its original top, at scale 0.
            Assert.Equal((renderer.mOriginalOffsetTop, 0f), (renderer.mCircleView.Top, renderer.mCircleView.ScaleX));
        }
    }
}
