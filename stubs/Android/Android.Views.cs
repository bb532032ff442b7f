// Stands in for Android's views: layout box, touch delivery, long click and animations (run at once, frame by frame).
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;

namespace Android.Views
{
    public interface IViewParent
    {
    }

    public enum ViewStates
    {
        Visible = 0,
        Invisible = 4,
        Gone = 8
    }

    public enum MeasureSpecMode
    {
        Unspecified = 0,
        Exactly = 0x40000000,
        AtMost = unchecked((int)0x80000000)
    }

    public class View : Java.Lang.Object
    {
        IOnTouchListener touchListener;

        public View(Context context) => Context = context;

        public Context Context { get; }
        public Resources Resources => Context.Resources;
        public IViewParent Parent { get; internal set; }
        public virtual bool Enabled { get; set; } = true;
        public ViewStates Visibility { get; set; }
        public int Left { get; private set; }
        public int Top { get; private set; }
        public int Right { get; private set; }
        public int Bottom { get; private set; }
        public int MeasuredWidth { get; private set; }
        public int MeasuredHeight { get; private set; }
        public int PaddingLeft { get; private set; }
        public int PaddingTop { get; private set; }
        public int PaddingRight { get; private set; }
        public int PaddingBottom { get; private set; }
        public float TranslationX { get; set; }
        public float TranslationY { get; set; }
        public float ScaleX { get; set; } = 1f;
        public float ScaleY { get; set; } = 1f;
        public float Elevation { get; set; }
        public int ScrollY { get; set; }
        public Drawable Background { get; private set; }
        public Android.Animation.StateListAnimator StateListAnimator { get; set; }
        public Animations.Animation Animation { get; private set; }

        public event EventHandler<LongClickEventArgs> LongClick;

        public float GetX() => Left + TranslationX;
        public float GetY() => Top + TranslationY;
        public void SetX(float x) => TranslationX = x - Left;
        public void SetY(float y) => TranslationY = y - Top;

        public void SetBackground(Drawable background) => Background = background;

        public void SetPadding(int left, int top, int right, int bottom)
        {
            PaddingLeft = left;
            PaddingTop = top;
            PaddingRight = right;
            PaddingBottom = bottom;
        }

        /// <summary>Only the drawing pass reads this flag, and the stand-in does not draw.</summary>
        public void SetWillNotDraw(bool willNotDraw)
        {
        }

        /// <summary>
        /// Nothing here ever calls OnDraw, whereas Android calls it on each drawing pass.
        /// </summary>
        protected virtual void OnDraw(Canvas canvas)
        {
        }

        /// <summary>
        /// Does nothing here; Android schedules a redraw.
        /// </summary>
        public void Invalidate()
        {
        }

        public void BringToFront() => (Parent as ViewGroup)?.BringChildToFront(this);

        /// <summary>
        /// Android's base View works this out from its scroll range minus its extent, which is zero
        /// for a plain view, so it returns false. Here a negative direction gives true whenever
        /// ScrollY is above 0.
        /// </summary>
        public virtual bool CanScrollVertically(int direction) => direction < 0 && ScrollY > 0;

        public void OffsetTopAndBottom(int offset)
        {
            Top += offset;
            Bottom += offset;
        }

        public void Layout(int l, int t, int r, int b)
        {
            bool changed = l != Left || t != Top || r != Right || b != Bottom;
            Left = l;
            Top = t;
            Right = r;
            Bottom = b;
            OnLayout(changed, l, t, r, b);
        }

        protected virtual void OnLayout(bool changed, int left, int top, int right, int bottom)
        {
        }

        public void Measure(int widthMeasureSpec, int heightMeasureSpec) => OnMeasure(widthMeasureSpec, heightMeasureSpec);

        /// <summary>
        /// This takes the size bits of each spec whatever the mode. Android's default takes the
        /// suggested minimum size for Unspecified, so a spec made as (0, Unspecified) gives 0 here
        /// but the minimum on Android.
        /// </summary>
        protected virtual void OnMeasure(int widthMeasureSpec, int heightMeasureSpec) =>
            SetMeasuredDimension(MeasureSpec.GetSize(widthMeasureSpec), MeasureSpec.GetSize(heightMeasureSpec));

        protected void SetMeasuredDimension(int measuredWidth, int measuredHeight)
        {
            MeasuredWidth = measuredWidth;
            MeasuredHeight = measuredHeight;
        }

        public void SetOnTouchListener(IOnTouchListener listener) => touchListener = listener;

        /// <summary>As on Android: the touch listener sees the event first, then OnTouchEvent.</summary>
        public virtual bool DispatchTouchEvent(MotionEvent e) =>
            (Enabled && touchListener != null && touchListener.OnTouch(this, e)) || OnTouchEvent(e);

        public virtual bool OnTouchEvent(MotionEvent e) => false;

        public bool PerformLongClick()
        {
            var handler = LongClick;
            if (handler == null)
                return false;
            var args = new LongClickEventArgs(true);
            handler(this, args);
            return args.Handled;
        }

        /// <summary>The stand-in has no frame clock: the animation runs all its frames at once.</summary>
        public void StartAnimation(Animations.Animation animation)
        {
            Animation = animation;
            OnAnimationStart();
            animation.RunAllFrames();
            OnAnimationEnd();
        }

        public void ClearAnimation() => Animation = null;

        protected virtual void OnAnimationStart()
        {
        }

        protected virtual void OnAnimationEnd()
        {
        }

        public interface IOnTouchListener
        {
            bool OnTouch(View v, MotionEvent e);
        }

        public class LongClickEventArgs : EventArgs
        {
            public LongClickEventArgs(bool handled) => Handled = handled;

            public bool Handled { get; set; }
        }

        public static class MeasureSpec
        {
            const int ModeMask = unchecked((int)0xC0000000);

            public static int MakeMeasureSpec(int size, MeasureSpecMode mode) => (size & ~ModeMask) | ((int)mode & ModeMask);

            public static int GetSize(int measureSpec) => measureSpec & ~ModeMask;
        }
    }

    public class ViewGroup : View, IViewParent
    {
        readonly List<View> children = new List<View>();

        public ViewGroup(Context context) : base(context)
        {
        }

        public void AddView(View child)
        {
            child.Parent = this;
            children.Add(child);
        }

        public void BringChildToFront(View child)
        {
            if (children.Remove(child))
                children.Add(child);
        }

        public virtual bool OnInterceptTouchEvent(MotionEvent ev) => false;

        /// <summary>
        /// Children here take no touches, so as on Android with no child holding the gesture the
        /// group is asked to intercept only the Down, and OnTouchEvent receives every event.
        /// </summary>
        public override bool DispatchTouchEvent(MotionEvent e)
        {
            if (e.ActionMasked == MotionEventActions.Down)
                OnInterceptTouchEvent(e);
            return base.DispatchTouchEvent(e);
        }
    }

    [Flags]
    public enum MotionEventActions
    {
        Down = 0,
        Up = 1,
        Move = 2,
        Cancel = 3,
        PointerDown = 5,
        PointerUp = 6,
        Mask = 255,
        PointerIndexMask = 65280
    }

    /// <summary>A one-finger touch event at one point (screen and view coordinates are the same).</summary>
    public sealed class MotionEvent : Java.Lang.Object
    {
        float x, y;

        /// <summary>
        /// The down time, event time and meta state are dropped here, so the event carries only its
        /// action and point.
        /// </summary>
        public static MotionEvent Obtain(long downTime, long eventTime, MotionEventActions action, float x, float y, int metaState) =>
            new MotionEvent { Action = action, x = x, y = y };

        public MotionEventActions Action { get; private set; }
        public MotionEventActions ActionMasked => Action & MotionEventActions.Mask;
        public int ActionIndex => ((int)Action & (int)MotionEventActions.PointerIndexMask) >> 8;
        public float RawX => x;
        public float RawY => y;

        public float GetX() => x;
        public float GetY() => y;
        /// <summary>
        /// Any index other than 0 throws ArgumentOutOfRangeException here, since only one pointer
        /// exists. Android instead reads from each pointer the event holds.
        /// </summary>
        public float GetY(int pointerIndex) => pointerIndex == 0 ? y : throw new ArgumentOutOfRangeException(nameof(pointerIndex));
        public int GetPointerId(int pointerIndex) => pointerIndex;
        public int FindPointerIndex(int pointerId) => pointerId == 0 ? 0 : -1;
    }

    public class ViewConfiguration : Java.Lang.Object
    {
        readonly float density;

        ViewConfiguration(float density) => this.density = density;

        public static ViewConfiguration Get(Context context) => new ViewConfiguration(context.Resources.DisplayMetrics.Density);

        /// <summary>Android's touch slop is 8 dp.</summary>
        public int ScaledTouchSlop => (int)(8 * density + 0.5f);
    }

    public class GestureDetector : Java.Lang.Object
    {
        public class SimpleOnGestureListener : Java.Lang.Object
        {
            public virtual bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY) => false;
        }
    }
}

namespace Android.Views.Animations
{
    public interface IInterpolator
    {
        float GetInterpolation(float input);
    }

    public class DecelerateInterpolator : Java.Lang.Object, IInterpolator
    {
        readonly float factor;

        public DecelerateInterpolator(float factor) => this.factor = factor;

        public float GetInterpolation(float input) =>
            factor == 1f ? 1f - (1f - input) * (1f - input) : (float)(1.0 - Math.Pow(1.0 - input, 2 * factor));
    }

    public class Transformation : Java.Lang.Object
    {
    }

    public abstract class Animation : Java.Lang.Object
    {
        public long Duration { get; set; }
        public IInterpolator Interpolator { get; set; }
        public bool HasStarted { get; private set; }
        public bool HasEnded { get; private set; }

        public void Reset()
        {
            HasStarted = false;
            HasEnded = false;
        }

        protected virtual void ApplyTransformation(float interpolatedTime, Transformation t)
        {
        }

        /// <summary>One frame each 16 ms of Duration; without an interpolator Android accelerates then decelerates.</summary>
        internal void RunAllFrames()
        {
            HasStarted = true;
            HasEnded = false;
            // Duration 400 gives 25 frames and 26 calls, at times 0, 0.04 and so on up to 1.
            // Duration 0 or anything under 32 still gives two calls, at 0 and 1.
            long frames = Math.Max(1, Duration / 16);
            var transformation = new Transformation();
            for (long i = 0; i <= frames; i++)
            {
                float time = (float)i / frames;
                float interpolated = Interpolator?.GetInterpolation(time) ?? (float)(Math.Cos((time + 1) * Math.PI) / 2 + 0.5);
                ApplyTransformation(interpolated, transformation);
            }
            HasEnded = true;
        }

        public interface IAnimationListener
        {
            void OnAnimationEnd(Animation animation);
            void OnAnimationRepeat(Animation animation);
            void OnAnimationStart(Animation animation);
        }
    }
}
