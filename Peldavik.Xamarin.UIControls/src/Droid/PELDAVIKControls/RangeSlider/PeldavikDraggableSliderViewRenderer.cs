/*
 * Android renderer that makes a Xamarin.Forms slider thumb draggable by moving its native view
 * with SetX and SetY as touch events arrive. A drag begins on a long click, or on a Down event in
 * Normal or LongPress drag mode. The first drag records the view's starting position, so
 * RestorePositionCommand can move it back later. OnInterceptTouchEvent does the range-slider work:
 * it clamps the thumb between start and end bounds and the other thumb's position, then writes the
 * result back in density-independent units. Those bounds and positions are static members of
 * PeldavikDraggableSliderView, so every thumb shares them. OnTouchEvent does a simpler vertical
 * drag that cannot go above the action bar, and both handlers keep a small counter so a tap and a
 * drag end differently on Up.
 */
using System;
using Android.App;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using Peldavik.Xamarin.UIControls.Droid.PELDAVIKControls.RangeSlider;
using Peldavik.Xamarin.UIControls.Enums;
using Peldavik.Xamarin.UIControls.Enums.RangeSlider;
using Peldavik.Xamarin.UIControls.PELDAVIKControls.RangeSliderControl;
using Java.Lang;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Color = Android.Graphics.Color;

[assembly: ExportRenderer(typeof(PeldavikDraggableSliderView), typeof(PeldavikDraggableSliderViewRenderer))]

namespace Peldavik.Xamarin.UIControls.Droid.PELDAVIKControls.RangeSlider
{
    #region " Object Definition "
    /// <summary>
    /// There is one renderer instance per thumb; its fields hold drag state for this thumb only,
    /// while the positions shared with the other thumb live in the static members of the Forms
    /// view.
    /// </summary>
    public class PeldavikDraggableSliderViewRenderer : ViewRenderer
    {
        #region " Private Properties "
        /// <summary>
        /// Pixel position of the view when its first drag began. RestorePositionCommand restores
        /// it, and OnTouchEvent uses it as the fixed X and as the largest Y allowed.
        /// </summary>
        private float originalY = 0;
        private float originalX = 0;
        /// <summary>
        /// Offset from the finger's raw screen coordinate to the view's position at Down; it is
        /// subtracted on Move so the view keeps the same grip point instead of jumping its corner
        /// under the finger.
        /// </summary>
        private float dX;
        private float dY;
        /// <summary>
        /// True from drag start (long click or a qualifying Down) until Up or Cancel; Move
        /// repositions the view only while it is set.
        /// </summary>
        private bool touchedDown;
        /// <summary>
        /// Gesture counter: Down leaves it at 1, any Move turns a positive value into 2, and Up
        /// adds one, so it reads 2 after a plain tap and 3 after a drag.
        /// </summary>
        private int _clickCount;
        /// <summary>
        /// Cleared at the first drag start so the original position is captured only once per
        /// renderer; RestorePositionCommand does nothing until then.
        /// </summary>
        private bool firstTime = true;
        #endregion

        #region " Constructor "
        public PeldavikDraggableSliderViewRenderer(Context context) : base(context)
        {
      
        }
        #endregion

        #region " Protected Methods "
        protected override void OnElementChanged(ElementChangedEventArgs<global::Xamarin.Forms.View> e)
        {
            base.OnElementChanged(e);

            // Detaching from the old element first keeps a reused renderer from running
            // HandleLongClick twice per long click.
            if (e.OldElement != null)
                LongClick -= HandleLongClick;

            if (e.NewElement != null)
            {
                // Long click
                LongClick += HandleLongClick;

                PeldavikDraggableSliderView formsView = (PeldavikDraggableSliderView)Element;
                // The command is replaced for each new element and captures this renderer, so it
                // returns this native view to the position recorded at its first drag.
                formsView.RestorePositionCommand = new Command(() =>
                {
                    if (!firstTime)
                    {
                        SetX(originalX);
                        SetY(originalY);
                    }
                });
            }
        }

        #endregion

        #region " Override Methods "

        #region " Touches "
        /// <summary>
        /// Starts a drag from a long press in any drag mode; setting touchedDown here lets the
        /// following Move events reposition the view even in modes that Down does not handle.
        /// </summary>
        private void HandleLongClick(object sender, LongClickEventArgs e)
        {
            var formsView = (PeldavikDraggableSliderView)Element;

            if (firstTime)
            {
                originalX = GetX();
                originalY = GetY();
                firstTime = false;
            }

            formsView.DragStarted();

            touchedDown = true;
        }

        /// <summary>
        /// Handles events that reach this view's own touch handler; unlike OnInterceptTouchEvent it
        /// applies none of the shared range bounds and raises no DragRunning.
        /// </summary>
        public override bool OnTouchEvent(MotionEvent e)
        {
            var newX = e.RawX;
            var newY = e.RawY;
            var formsView = (PeldavikDraggableSliderView)Element;
            var processTouch = 0;

            switch (e.Action)
            {
                case MotionEventActions.Down:
                    // In other drag modes Down only records the grip offset and leaves starting
                    // the drag to a long click.
                    if (formsView.DragMode == DragMode.Normal || formsView.DragMode == DragMode.LongPress)
                    {
                        if (!touchedDown)
                        {
                            if (firstTime)
                            {
                                originalX = GetX();
                                originalY = GetY();
                                firstTime = false;
                            }

                            // raise event
                            formsView.DragStarted();
                        }

                        touchedDown = true;
                    }

                    dX = newX - GetX();
                    dY = newY - GetY();
                    // Every Down leaves the counter at 1.
                    _clickCount = 0;
                    _clickCount++;
                    if (_clickCount == 2)
                    {
                        _clickCount = 0;
                    }
                    break;
                case MotionEventActions.Move:
                    if (touchedDown)
                    {
                        if (formsView.DragDirection == SliderOrientationType.Horizontal)
                        {
                            // Fix X position to prevent dragging left and right
                            SetX(originalX);
                        }
                        if (formsView.DragDirection == SliderOrientationType.Vertical)
                        {

                            // 55 dip is converted to pixels for the current screen; at density 2.0
                            // that is 110 px, the smallest Y the view may take.
                            int actionBarHeight = 55;
                            int actionBarHeightValue =
                                (int)TypedValue.ApplyDimension(
                                    ComplexUnitType.Dip,
                                    actionBarHeight,
                                    Context.Resources.DisplayMetrics);

                            // Prevent dragging above actionbar, clamp inside actionbar + height of redpoint

                            var newYPosition = newY - dY;
                            // Y grows downward, so the start position is the lowest point allowed.
                            // Example: with originalY 800 and dY 30, raw Y 900 gives 870, clamped
                            // to 800; raw Y 100 gives 70, clamped to 110 at density 2.0.
                            if (newYPosition > originalY)
                                newYPosition = originalY;
                            else if (newYPosition < actionBarHeightValue)
                                newYPosition = actionBarHeightValue;

                            SetY(newYPosition);
                        }
                    }

                    // Any Move after a Down marks the gesture as a drag by setting the counter to
                    // 2, so the Up that follows makes it 3.
                    _clickCount = _clickCount > 0 ? 2 : 0;
                    break;
                case MotionEventActions.Up:
                    touchedDown = false;
                    formsView.DragEnded();
                    _clickCount++;
                    // Only a tap (Down then Up, counter 1 to 2) is flagged; a drag ends at 3 and
                    // falls through to the base handler.
                    if (_clickCount == 2)
                    {
                        processTouch = 1;
                    }
                    break;
                // Cancel ends the drag without raising DragEnded, and with the counter at 0 it
                // takes the BringToFront path below.
                case MotionEventActions.Cancel:
                    _clickCount = 0;
                    touchedDown = false;
                    processTouch = 1;
                    break;
            }

            if (processTouch == 1)
            {
                // A flagged tap returns false so the event is not consumed; the Cancel path raises
                // this view above its siblings and consumes the event.
                if (_clickCount == 2)
                {
                    return false;
                }
                else
                {
                    BringToFront();
                    return true;
                }
            }

            // The unhandled path hands the event to the base touch handler.
            return base.OnTouchEvent(e);
        }

        /// <summary>
        /// Sees each event bound for this view's children; returning true takes the gesture from
        /// them. Here the thumb is clamped and its position published through the static members of
        /// PeldavikDraggableSliderView.
        /// </summary>
        public override bool OnInterceptTouchEvent(MotionEvent ev)
        {
            var metrics = Context.Resources.DisplayMetrics;
            var newX = ev.RawX;
            var newY = ev.RawY;
            var formsView = (PeldavikDraggableSliderView)Element;
            var processTouch = 0;

            switch (ev.Action)
            {
                case MotionEventActions.Down:
                    if (formsView.DragMode == DragMode.LongPress || formsView.DragMode == DragMode.Normal)
                    {
                        if (!touchedDown)
                        {
                            if (firstTime)
                            {
                                originalX = GetX();
                                originalY = GetY();
                                firstTime = false;
                            }

                            // raise event
                            formsView.DragStarted();
                        }

                        touchedDown = true;
                    }

                    dX = newX - GetX();
                    dY = newY - GetY();
                    // Set directly to 1, as in OnTouchEvent, so Up can tell a tap from a drag.
                    _clickCount = 1;
                    break;
                case MotionEventActions.Move:
                    if (touchedDown)
                    {
                        if (formsView.DragDirection == SliderOrientationType.Horizontal)
                        {
                            // Raw finger X minus the grip offset gives the new left edge in
                            // pixels, and dividing by density gives the dp units the static bounds
                            // use. Example: raw X 300, dX 20, density 2.0 gives 280 px, which is
                            // 140 dp.
                            var newXValue = newX - dX;
                            var newXUserFormatValue = System.Convert.ToInt32(newXValue / metrics.Density);
                            // Past the start bound, the Start thumb stops on StartXvalue. Any
                            // other thumb is held at FirstSliderXvalue with IsSliding cleared,
                            // while Xvalue still reports the unclamped, truncated dp position.
                            if (newXUserFormatValue < PeldavikDraggableSliderView.StartXvalue)
                            {
                                if (PeldavikDraggableSliderView.SlidingSlider == SliderPosition.Start)
                                {
                                    SetX(PeldavikDraggableSliderView.StartXvalue * metrics.Density);
                                    PeldavikDraggableSliderView.Xvalue = PeldavikDraggableSliderView.StartXvalue;
                                }
                                else
                                {
                                    SetX(PeldavikDraggableSliderView.FirstSliderXvalue * metrics.Density);
                                    PeldavikDraggableSliderView.IsSliding = false;
                                    PeldavikDraggableSliderView.Xvalue = (int)(newXValue / metrics.Density);
                                }
                            }
                            else if (newXUserFormatValue > PeldavikDraggableSliderView.EndXvalue)
                            {
                                // Past the end bound the rules mirror the start case: the End
                                // thumb stops on EndXvalue, and any other thumb is held at
                                // SecondSliderXvalue.
                                if (PeldavikDraggableSliderView.SlidingSlider == SliderPosition.End)
                                {
                                    SetX(PeldavikDraggableSliderView.EndXvalue * metrics.Density);
                                    PeldavikDraggableSliderView.Xvalue = PeldavikDraggableSliderView.EndXvalue;
                                }
                                else
                                {
                                    SetX(PeldavikDraggableSliderView.SecondSliderXvalue * metrics.Density);
                                    PeldavikDraggableSliderView.IsSliding = false;
                                    PeldavikDraggableSliderView.Xvalue = (int)(newXValue / metrics.Density);
                                }
                            }
                            else if (PeldavikDraggableSliderView.FirstSliderXvalue < PeldavikDraggableSliderView.SecondSliderXvalue)
                            {
                                // Within the bounds the thumb follows the finger only while
                                // FirstSliderXvalue is below SecondSliderXvalue. Xvalue is rounded
                                // here but truncated by the (int) casts in the other branches, so
                                // 140.6 dp reports 141 here and 140 there.
                                SetX(newXValue);
                                PeldavikDraggableSliderView.IsSliding = true;
                                PeldavikDraggableSliderView.Xvalue = System.Convert.ToInt32(newXValue / metrics.Density);
                            }
                            else
                                if (PeldavikDraggableSliderView.SlidingSlider == SliderPosition.Start)
                                {
                                    // Once the two values meet or cross, the Start thumb is held
                                    // at SecondSliderXvalue and any other thumb at
                                    // FirstSliderXvalue.
                                    SetX(PeldavikDraggableSliderView.SecondSliderXvalue * metrics.Density);
                                    PeldavikDraggableSliderView.IsSliding = false;
                                    PeldavikDraggableSliderView.Xvalue = (int)(newXValue / metrics.Density);
                                }
                                else
                                {
                                    SetX(PeldavikDraggableSliderView.FirstSliderXvalue * metrics.Density);
                                    PeldavikDraggableSliderView.IsSliding = false;
                                    PeldavikDraggableSliderView.Xvalue = (int)(newXValue / metrics.Density);
                                }
                        }

                        if (formsView.DragDirection == SliderOrientationType.Vertical)
                        {
                            // Vertical mirrors horizontal with the comparisons flipped: Y grows
                            // downward, so StartYvalue is the largest Y allowed and EndYvalue the
                            // smallest.
                            var newYPosition = newY - dY;
                            var newYUserFormatValue = Convert.ToInt32(newYPosition / metrics.Density);
                            if (newYUserFormatValue > PeldavikDraggableSliderView.StartYvalue)
                            {
                                if (PeldavikDraggableSliderView.SlidingSlider == SliderPosition.Start)
                                {
                                    SetY(PeldavikDraggableSliderView.StartYvalue * metrics.Density);
                                    PeldavikDraggableSliderView.Yvalue = PeldavikDraggableSliderView.StartYvalue;
                                }
                                else
                                {
                                    SetY(PeldavikDraggableSliderView.FirstSliderYvalue * metrics.Density);
                                    PeldavikDraggableSliderView.IsSliding = false;
                                    PeldavikDraggableSliderView.Yvalue = (int)(newYPosition / metrics.Density);
                                }
                            }
                            else if (newYUserFormatValue < PeldavikDraggableSliderView.EndYvalue)
                            {
                                if (PeldavikDraggableSliderView.SlidingSlider == SliderPosition.End)
                                {
                                    SetY(PeldavikDraggableSliderView.EndYvalue * metrics.Density);
                                    PeldavikDraggableSliderView.Yvalue = PeldavikDraggableSliderView.EndYvalue;
                                    
                                }
                                else
                                {
                                    SetY(PeldavikDraggableSliderView.SecondSliderYvalue * metrics.Density);
                                    PeldavikDraggableSliderView.IsSliding = false;
                                    PeldavikDraggableSliderView.Yvalue = (int)(newYPosition / metrics.Density);
                                }
                            }
                            else if (PeldavikDraggableSliderView.FirstSliderYvalue > PeldavikDraggableSliderView.SecondSliderYvalue)
                            {
                                // Free movement requires FirstSliderYvalue to be the larger Y,
                                // that is, lower on screen than SecondSliderYvalue.
                                SetY(newYPosition);
                                PeldavikDraggableSliderView.IsSliding = true;
                                PeldavikDraggableSliderView.Yvalue = Convert.ToInt32(newYPosition / metrics.Density);
                            }
                            else
                                if (PeldavikDraggableSliderView.SlidingSlider == SliderPosition.Start)
                                {
                                    // When the Y values meet or cross, the Start thumb is held at
                                    // SecondSliderYvalue and any other thumb at FirstSliderYvalue.
                                    SetY(PeldavikDraggableSliderView.SecondSliderYvalue * metrics.Density);
                                    PeldavikDraggableSliderView.IsSliding = false;
                                    PeldavikDraggableSliderView.Yvalue = Convert.ToInt32(newYPosition / metrics.Density);
                                }
                                else
                                {
                                    SetY(PeldavikDraggableSliderView.FirstSliderYvalue * metrics.Density);
                                    PeldavikDraggableSliderView.IsSliding = false;
                                    PeldavikDraggableSliderView.Yvalue = Convert.ToInt32(newYPosition / metrics.Density);
                                }
                        }
                    }
                    // Raised on every Move, whether or not a drag is active or the thumb was
                    // clamped.
                    formsView.DragRunning();
                    _clickCount = _clickCount > 0 ? 2 : 0;
                    break;
                case MotionEventActions.Up:
                    touchedDown = false;
                    formsView.DragEnded();
                    _clickCount++;
                    // Same tap test as in OnTouchEvent: a count of 2 means Down then Up with no
                    // Move in between.
                    if (_clickCount == 2)
                    {
                        processTouch = 1;
                    }
                    break;
                case MotionEventActions.Cancel:
                    _clickCount = 0;
                    touchedDown = false;
                    processTouch = 1;
                    break;
            }

            // Returning false for a tap leaves the event to the child; Cancel raises this view and
            // returns true, which takes the gesture from the children.
            if (processTouch == 1)
            {
                if (_clickCount == 2)
                {
                    return false;
                }
                else
                {
                    BringToFront();
                    return true;
                }
            }
            return base.OnInterceptTouchEvent(ev);
        }
        #endregion

        #endregion
    }
    #endregion
}
