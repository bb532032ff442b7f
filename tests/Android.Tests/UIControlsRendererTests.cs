using System.Linq;
using Android.App;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Text.Method;
using Android.Views;
using Android.Widget;
using Peldavik.Xamarin.UIControls.BaseControls;
using Peldavik.Xamarin.UIControls.Droid.PELDAVIKControls.RangeSlider;
using Peldavik.Xamarin.UIControls.Enums;
using Peldavik.Xamarin.UIControls.Enums.RangeSlider;
using Peldavik.Xamarin.UIControls.Helpers;
using Peldavik.Xamarin.UIControls.PELDAVIKControls.HamburgerMenuControl;
using Peldavik.Xamarin.UIControls.PELDAVIKControls.PELDAVIKListViewControl.SwipeFeature;
using Peldavik.Xamarin.UIControls.PELDAVIKControls.RangeSliderControl;
using Xamarin.Forms.Platform.Android;
using Xamarin.Forms.Platform.Stub;
using Xunit;
using FColor = Xamarin.Forms.Color;
using Grid = Xamarin.Forms.Grid;
using ListView = Xamarin.Forms.ListView;
using ViewCell = Xamarin.Forms.ViewCell;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AndroidRenderers.Tests
{
    /// <summary>UIControls' Android renderers and touch helpers, on the Android stand-in (density 2).</summary>
    public class UIControlsRendererTests
    {
        public UIControlsRendererTests() => PlatformStub.Init();

        /// <summary>
        /// y defaults to 0, so calls with one coordinate touch the top edge. The last argument is
        /// the meta state, 0.
        /// </summary>
        internal static MotionEvent Touch(MotionEventActions action, float x, float y = 0) => MotionEvent.Obtain(0, 0, action, x, y, 0);

        static int IconId(TextView field, int side) => ((ResourceDrawable)field.GetCompoundDrawables()[side]).Id;

        [Theory]
        [InlineData(true, 250, 100)]   // end icon 48 px wide at the right of 300: hit from 300 - 48 - 30 = 222
        [InlineData(false, 60, 100)]   // start icon: hit up to 48 + 20 = 68
        public void UpOnThePasswordIconTogglesMaskingAndSwapsTheIcon(bool end, float inside, float outside)
        {
            // Start and end map to slots 0 and 2 here, so the theory reads the slot it set.
            int side = end ? 2 : 0;
            var field = new EditText(Application.Context);
            field.Layout(0, 0, 300, 50);
            // Only one side gets the hide icon; 0 leaves every other slot without a drawable.
            field.SetCompoundDrawablesRelativeWithIntrinsicBounds(end ? 0 : Resource.Drawable.avd_hide_password, 0, end ? Resource.Drawable.avd_hide_password : 0, 0);
            field.SetOnTouchListener(end ? new OnDrawableEndTouchListener() : (View.IOnTouchListener)new OnDrawableStartTouchListener());

            // An Up outside the icon is not consumed and leaves masking off. The first Up inside
            // turns on password masking and swaps to the show icon, and the second Up undoes both.
            Assert.False(field.DispatchTouchEvent(Touch(MotionEventActions.Up, outside)));
            Assert.Null(field.TransformationMethod);

            Assert.True(field.DispatchTouchEvent(Touch(MotionEventActions.Up, inside)));
            Assert.Same(PasswordTransformationMethod.Instance, field.TransformationMethod);
            Assert.Equal(Resource.Drawable.avd_show_password, IconId(field, side));

            field.DispatchTouchEvent(Touch(MotionEventActions.Up, inside));
            Assert.Null(field.TransformationMethod);
            Assert.Equal(Resource.Drawable.avd_hide_password, IconId(field, side));
        }

        [Theory]
        [InlineData(ButtonShapeEnum.Stadium, 20, 40, true)]   // height 40 / radius 20 = 2, so 20 * 2 each side
        [InlineData(ButtonShapeEnum.Default, 5, 7, false)]    // 5 + 5 / 2
        public void UnderlineBorderInsetsTheBorderColourUnderHalfTheHeight(ButtonShapeEnum shape, int radius, int side, bool raised)
        {
            // With a height of 40, the border layer sits under a top inset of 20, half the height.
            // The expected bottom padding is 10, and elevation is 10 on both the renderer and its
            // control only when IsRaised is set.
            var button = new PELDAVIKButton { UnderlineBorder = true, ButtonShape = shape, HeightRequest = 40, CornerRadius = radius, BorderColor = FColor.Red, IsRaised = raised };
            var renderer = Assert.IsType<PELDAVIKButtonRenderer>(Platform.CreateRendererWithContext(button, Application.Context));

            var layers = Assert.IsType<LayerDrawable>(renderer.Background);
            Assert.Equal(FColor.Red.ToAndroid().ToArgb(), ((ColorDrawable)layers.GetDrawable(0)).Color.ToArgb());
            // The left and right insets depend on shape and radius, as the InlineData notes work
            // out. The top inset is 20 and the bottom 0 in both cases.
            Assert.Equal((side, 20, side, 0), (layers.GetLayerInsetLeft(0), layers.GetLayerInsetTop(0), layers.GetLayerInsetRight(0), layers.GetLayerInsetBottom(0)));
            Assert.Equal(10, renderer.PaddingBottom);
            Assert.Equal(raised ? 10f : 0f, renderer.Elevation);
            Assert.Equal(raised ? 10f : 0f, renderer.Control.Elevation);
        }

        [Fact]
        public void HamburgerMenuSeparatorIsDrawnByTheBoxRenderer()
        {
            var menu = new PeldavikHamburgerMenuControlView();
            // The separator lives in the row template: the "leftMenuList" list makes a ViewCell
            // whose Grid must hold exactly one PELDAVIKBoxView, or Single throws.
            var row = (ViewCell)((ListView)menu.FindByName("leftMenuList")).ItemTemplate.CreateContent();
            var separator = ((Grid)row.View).Children.OfType<PELDAVIKBoxView>().Single();

            var renderer = Assert.IsType<PELDAVIKBoxViewRenderer>(Platform.CreateRendererWithContext(separator, Application.Context));
            Assert.Same(separator, renderer.Element);
        }

        /// <summary>
        /// Resets the static bounds to 0–100 and the sliding handle to End, since static values
        /// carry over between tests. The events slots count DragStart, DragRun and DragEnd in that
        /// order. The renderer is built directly and bound with SetElement rather than through
        /// Platform.
        /// </summary>
        static PeldavikDraggableSliderView Slider(DragMode mode, out PeldavikDraggableSliderViewRenderer renderer, int[] events)
        {
            PeldavikDraggableSliderView.StartXvalue = PeldavikDraggableSliderView.FirstSliderXvalue = 0;
            PeldavikDraggableSliderView.EndXvalue = PeldavikDraggableSliderView.SecondSliderXvalue = 100;
            PeldavikDraggableSliderView.SlidingSlider = SliderPosition.End;
            var view = new PeldavikDraggableSliderView { DragMode = mode };
            view.DragStart += (s, e) => events[0]++;
            view.DragRun += (s, e) => events[1]++;
            view.DragEnd += (s, e) => events[2]++;
            renderer = new PeldavikDraggableSliderViewRenderer(Application.Context);
            renderer.SetElement(view);
            return view;
        }

        /// <summary>The range slider's handles hold a child, so Android hands their touches to OnInterceptTouchEvent.</summary>
        [Fact]
        public void TouchDragMovesTheHandleWithinTheBarAndRaisesDragEvents()
        {
            var events = new int[3];
            Slider(DragMode.Touch, out var renderer, events);

            // A Down at x 10 starts the drag, so DragStart is counted once.
            renderer.OnInterceptTouchEvent(Touch(MotionEventActions.Down, 10));
            Assert.Equal(1, events[0]);
            renderer.OnInterceptTouchEvent(Touch(MotionEventActions.Move, 500));   // 490 px = 245 dp, past the end (100)
            // The handle is clamped at the end: X stops at 200 px, which is 100 dp at density 2,
            // and Xvalue stays 100.
            Assert.Equal((200f, 100), (renderer.GetX(), PeldavikDraggableSliderView.Xvalue));
            renderer.OnInterceptTouchEvent(Touch(MotionEventActions.Move, 110));   // 100 px = 50 dp, inside the bar
            // The move is 100 px from the Down point, which is 50 dp, so X is 100 px and Xvalue 50
            // while IsSliding holds.
            Assert.Equal((100f, 50, true), (renderer.GetX(), PeldavikDraggableSliderView.Xvalue, PeldavikDraggableSliderView.IsSliding));
            renderer.OnInterceptTouchEvent(Touch(MotionEventActions.Up, 110));

            // Two Moves give two DragRun events, and the Up gives one DragEnd.
            Assert.Equal(new[] { 1, 2, 1 }, events);
        }

        [Fact]
        public void LongPressStartsTheDragOnceAndRestoreReturnsToTheStart()
        {
            var events = new int[3];
            var view = Slider(DragMode.LongPress, out var renderer, events);

            // In LongPress mode the long click arms the drag, and PerformLongClick reports it as
            // handled. The later Down and Move then drag 100 px as in touch mode, with one
            // DragStart in all.
            Assert.True(renderer.PerformLongClick());
            renderer.OnInterceptTouchEvent(Touch(MotionEventActions.Down, 10));
            renderer.OnInterceptTouchEvent(Touch(MotionEventActions.Move, 110));
            Assert.Equal(100f, renderer.GetX());
            Assert.Equal(1, events[0]);

            // RestorePositionCommand puts the handle back at X 0, the start value.
            view.RestorePositionCommand.Execute(null);
            Assert.Equal(0f, renderer.GetX());
        }

        [Fact]
        public void FlingRaisesFlinged()
        {
            var listener = new ContextGestureListener();
            int flings = 0;
            listener.Flinged += () => flings++;

            // OnFling is called directly with a 300 px move along x and an x velocity of 2000. One
            // Flinged event is expected.
            listener.OnFling(Touch(MotionEventActions.Down, 0), Touch(MotionEventActions.Move, 300), 2000, 0);

            Assert.Equal(1, flings);
        }

        [Fact]
        public void SetPolygonTracesTheEightSidedOutline()
        {
            var shape = new ShapeHelperForAndroid(Paint.Style.Stroke, FColor.Red.ToAndroid(), 2);
            shape.setPolygon(0, 100, 40, 60);

            // Path.Approximate returns triples of (fraction along the path, x, y), so the Select
            // keeps items 1 and 2 of each. The expected list is the eight corners in order,
            // closing back at (0, 100).
            var p = shape.getPath().Approximate(0.5f);
            var points = Enumerable.Range(0, p.Length / 3).Select(i => (p[i * 3 + 1], p[i * 3 + 2]));

            Assert.Equal(new[] { (0f, 100f), (60f, 100f), (70f, 90f), (70f, 70f), (60f, 60f), (0f, 60f), (-10f, 70f), (-10f, 90f), (0f, 100f) }, points);
        }
    }
}
