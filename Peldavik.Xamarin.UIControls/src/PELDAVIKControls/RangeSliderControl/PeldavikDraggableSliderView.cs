/*
 * A slider handle whose drag is driven from outside, through calls to DragStarted, DragRunning and
 * DragEnded in that order, each of which raises its matching event. DragRunning moves the handle
 * only between a start and an end call and only while the static IsSliding flag is set. It takes
 * the target position from the static Xvalue or Yvalue. Those static fields are shared by every
 * instance.
 */
using System;
using System.Windows.Input;
using Peldavik.Xamarin.UIControls.Enums;
using Peldavik.Xamarin.UIControls.Enums.RangeSlider;
using Xamarin.Forms;

namespace Peldavik.Xamarin.UIControls.PELDAVIKControls.RangeSliderControl
{
    /// <summary>
    /// One draggable handle of the range slider. The platform renderer feeds the touches through
    /// DragStarted, DragRunning and DragEnded and keeps the shared positions in the static values.
    /// </summary>
    public class PeldavikDraggableSliderView : ContentView
    {
        /// <summary>
        /// Target position in the same coordinates as the view's X and Y; DragRunning turns it into
        /// a translation.
        /// </summary>
        public static int Xvalue;
        public static int Yvalue;
        public static int FirstSliderXvalue;
        public static int FirstSliderYvalue;
        public static int SecondSliderXvalue;
        public static int SecondSliderYvalue;
        public static int StartXvalue;
        public static int StartYvalue;
        public static int EndXvalue;
        public static int EndYvalue;
        public static int SliderWidth;
        public static int SliderHeight;
        public static bool IsSliding;
        public static SliderPosition SlidingSlider;

        /// <summary>
        /// Per instance, unlike the static fields: it is true only between DragStarted and
        /// DragEnded, so only the handle being dragged moves.
        /// </summary>
        private bool isDragging;

        /// <summary>
        /// Starting each event with an empty delegate lets it be raised without a null check when
        /// nobody has subscribed.
        /// </summary>
        public event EventHandler DragStart = delegate { };
        public event EventHandler DragEnd = delegate { };
        public event EventHandler DragRun = delegate { };

        public static readonly BindableProperty DragDirectionProperty = BindableProperty.Create(nameof(DragDirection), typeof(SliderOrientationType), typeof(PeldavikDraggableSliderView), SliderOrientationType.Horizontal);

        public static readonly BindableProperty DragModeProperty = BindableProperty.Create(nameof(DragMode), typeof(DragMode), typeof(PeldavikDraggableSliderView), DragMode.LongPress);

        public static readonly BindableProperty RestorePositionCommandProperty = BindableProperty.Create(nameof(RestorePositionCommand), typeof(ICommand), typeof(PeldavikDraggableSliderView), null, BindingMode.TwoWay);

        public SliderOrientationType DragDirection
        {
            get { return (SliderOrientationType)GetValue(DragDirectionProperty); }
            set { SetValue(DragDirectionProperty, value); }
        }

        public DragMode DragMode
        {
            get { return (DragMode)GetValue(DragModeProperty); }
            set { SetValue(DragModeProperty, value); }
        }

        public ICommand RestorePositionCommand
        {
            get { return (ICommand)GetValue(RestorePositionCommandProperty); }
            set { SetValue(RestorePositionCommandProperty, value); }
        }

        public void DragStarted()
        {
            isDragging = true;
            DragStart(this, EventArgs.Empty);
        }

        public void DragEnded()
        {
            isDragging = false;
            DragEnd(this, EventArgs.Empty);
        }

        /// <summary>
        /// Moves the handle to the position the drag reached (Xvalue or Yvalue) along its
        /// direction, then raises DragRun.
        /// </summary>
        public void DragRunning()
        {
            // Example: with X at 40 and Xvalue at 100, TranslationX becomes 60, which draws the
            // handle at 100 while its layout position stays 40.
            if (isDragging && IsSliding)
            {
                if (DragDirection == SliderOrientationType.Horizontal)
                    TranslationX = Xvalue - X;
                else
                    TranslationY = Yvalue - Y;
            }
            // DragRun is raised on every call, even when the handle did not move.
            DragRun(this, EventArgs.Empty);
        }
    }
}
