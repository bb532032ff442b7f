/*
 * Adds a pull-to-refresh indicator to the Android CollectionView renderer for
 * SwipeRefreshCollectionView, drawing a circular progress drawable in a separate child view that
 * follows a downward drag made while the list is at its top. OnInterceptTouchEvent and
 * OnTouchEvent record the down position, start a drag once the finger passes the touch slop, and
 * pass half the finger travel to MoveSpinner; on release FinishSpinner either triggers a refresh
 * or animates the circle back. Refresh state is mirrored both ways between the mRefreshing
 * property and the element's IsRefreshing. The Animation subclasses at the bottom move, scale or
 * fade the circle each frame by calling back into the renderer, and CustomAnimationRefreshListener
 * starts the spinner and runs PullToRefreshCommand when a triggered animation ends.
 */
using Android.Content;
using Android.Content.Res;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.Core.View;
using AndroidX.SwipeRefreshLayout.Widget;
using LorleVo.CustomRenderer;
using System;
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using static Android.Widget.ImageView;
using IInterpolator = Android.Views.Animations.IInterpolator;

[assembly: ExportRenderer(typeof(SwipeRefreshCollectionView), typeof(SwipeRefreshCollectionViewRenderer))]
namespace LorleVo.CustomRenderer
{
    /// <summary>
    /// Keeps all gesture, position and animation state for one indicator circle;
    /// mCurrentTargetOffsetTop must be resynced to the circle's Top after every move, which
    /// SetTargetOffsetTopAndBottom does.
    /// </summary>
    public class SwipeRefreshCollectionViewRenderer : CollectionViewRenderer
    {
        private Context mcontext;
        /// <summary>
        /// Size codes accepted by SetSize and passed straight to the progress drawable's SetStyle;
        /// any other value is ignored there.
        /// </summary>
        public static int LARGE = 0;
        public static int DEFAULT = 1;

        public static int DEFAULT_SLINGSHOT_DISTANCE = -1;

        /// <summary>
        /// Full opacity for the progress drawable's Alpha, which the alpha animations and refresh
        /// listener use as the end value.
        /// </summary>
        public static int MAX_ALPHA = 255;
        /// <summary>
        /// 0.3 × 255 = 76.5, truncated to 76; this is the faded alpha shown while a drag is still
        /// short of the trigger distance.
        /// </summary>
        static int STARTING_PROGRESS_ALPHA = (int)(.3f * MAX_ALPHA);
        static float DECELERATE_INTERPOLATION_FACTOR = 2f;
        static int INVALID_POINTER = -1;
        /// <summary>
        /// Halves the finger travel: a 200 px pull beyond the start point becomes 100 px of
        /// overscroll.
        /// </summary>
        static float DRAG_RATE = .5f;

        // Max amount of circle that can be filled by progress during swipe gesture,
        // where 1.0 is a full circle
        static float MAX_PROGRESS_ANGLE = .8f;

        static int SCALE_DOWN_DURATION = 150;

        static int ALPHA_ANIMATION_DURATION = 300;

        static int ANIMATE_TO_TRIGGER_DURATION = 200;

        static int ANIMATE_TO_START_DURATION = 200;

        static int DEFAULT_CIRCLE_TARGET = 64;



        static int[] LAYOUT_ATTRS = new int[]
        {
            global::Android.Resource.Attribute.Enabled
        };

        Android.Views.Animations.Animation mAnimateToStartPosition;
        Android.Views.Animations.Animation mAnimateToCorrectPosition;

        private bool _mRefreshing = false;
        /// <summary>
        /// Platform minimum vertical travel, in pixels, before a touch sequence counts as a drag.
        /// </summary>
        int mTouchSlop;
        float mTotalUnconsumed;
        bool mNestedScrollInProgress;
        int[] mParentScrollConsumed = new int[2];
        int[] mParentOffsetInWindow = new int[2];
        int[] mNestedScrollingV2ConsumedCompat = new int[2];

        int mMediumAnimationDuration;
        /// <summary>
        /// Cached Top of the circle view; position math works in deltas from this value, so it must
        /// match the real Top.
        /// </summary>
        public int mCurrentTargetOffsetTop;

        /// <summary>
        /// Finger Y at which overscroll counts as zero, set to the down position plus the touch
        /// slop when dragging begins.
        /// </summary>
        float mInitialMotionY;
        /// <summary>
        /// Y of the active pointer at the last Down, recorded only in OnInterceptTouchEvent.
        /// </summary>
        float mInitialDownY;
        bool mIsBeingDragged;
        /// <summary>
        /// Id, not index, of the pointer being followed; INVALID_POINTER means none, which makes a
        /// Move in OnInterceptTouchEvent return false early.
        /// </summary>
        int mActivePointerId = INVALID_POINTER;

        // Whether this item is scaled up rather than clipped
        public bool mScale;

        // Target is returning to its start offset because it was cancelled or a
        // refresh was triggered.
        bool mReturningToStart;
        Android.Views.Animations.DecelerateInterpolator mDecelerateInterpolator;

        private int CIRCLE_DIAMETER = 40;
        private int CIRCLE_DIAMETER_LARGE = 56;

        /// <summary>
        /// The indicator view is added to the parent ViewGroup by OnParentSet rather than created
        /// in layout, so it stays detached until a parent exists.
        /// </summary>
        public CircleImageView mCircleView;
        int mCircleViewIndex = -1;

        /// <summary>
        /// Start Top for the position animations; each one interpolates from this value toward its
        /// target.
        /// </summary>
        public int mFrom;

        float mStartingScale;

        /// <summary>
        /// Top of the circle when hidden at rest; the constructor sets it to minus the diameter, so
        /// the circle begins just above the top edge.
        /// </summary>
        public int mOriginalOffsetTop;

        /// <summary>
        /// Overscroll in pixels that must be exceeded on release to trigger a refresh; initialised
        /// to mSpinnerOffsetEnd.
        /// </summary>
        float mTotalDragDistance = -1;

        /// <summary>
        /// Circle size in pixels (dp × density); OnMeasure measures the circle view at exactly this
        /// size.
        /// </summary>
        private int mCircleDiameter;

        // Whether or not the starting offset has been determined.
        public bool mUsingCustomStart;

        /// <summary>
        /// Resting offset of the circle while refreshing; relative to mOriginalOffsetTop unless
        /// mUsingCustomStart is set, in which case it is an absolute Top.
        /// </summary>
        public int mSpinnerOffsetEnd;

        /// <summary>
        /// A positive value overrides the slingshot distance in MoveSpinner; zero, the default, or
        /// a negative value falls back to the spinner offsets.
        /// </summary>
        int mCustomSlingshotDistance;

        public CircularProgressDrawable mProgress;

        Android.Views.Animations.Animation mScaleAnimation;

        Android.Views.Animations.Animation mScaleDownAnimation;

        Android.Views.Animations.Animation mAlphaStartAnimation;

        Android.Views.Animations.Animation mAlphaMaxAnimation;

        Android.Views.Animations.Animation mScaleDownToStartAnimation;

        /// <summary>
        /// Set before the refresh animation starts; when true, CustomAnimationRefreshListener
        /// executes PullToRefreshCommand at its end, so programmatic refreshes leave it false.
        /// </summary>
        public bool mNotify;

        private bool mEnableLegacyRequestDisallowInterceptTouch;

        /// <summary>
        /// One shared listener attached to the scale-up, move-to-trigger and scale-down animations;
        /// it decides at the end whether to start spinning or Reset.
        /// </summary>
        private Android.Views.Animations.Animation.IAnimationListener mRefreshListener;

        /// <summary>
        /// Cast each time from Element, so it is only valid while a SwipeRefreshCollectionView
        /// element is attached.
        /// </summary>
        public SwipeRefreshCollectionView CurrentElement
        {
            get
            {
                return (SwipeRefreshCollectionView)Element;
            }
        }

        public SwipeRefreshCollectionViewRenderer(Context context) : base(context)
        {
            mcontext = context;
            // Scaled by the context's display density, so the threshold is in physical pixels.
            mTouchSlop = ViewConfiguration.Get(context).ScaledTouchSlop;

            mMediumAnimationDuration = Resources.GetInteger(Android.Resource.Integer.ConfigMediumAnimTime);

            mDecelerateInterpolator = new Android.Views.Animations.DecelerateInterpolator(DECELERATE_INTERPOLATION_FACTOR);

            var metrics = Resources.DisplayMetrics;
            // Example: at density 2 the 40 dp default gives an 80 px circle.
            mCircleDiameter = (int)(CIRCLE_DIAMETER * metrics.Density);

            // Must come before MoveToStart below, which reads mCircleView.Top.
            CreateProgressView();

            // Example: at density 2, 64 dp gives 128 px, which also becomes the trigger distance.
            mSpinnerOffsetEnd = (int)(DEFAULT_CIRCLE_TARGET * metrics.Density);
            mTotalDragDistance = mSpinnerOffsetEnd;

            // With an 80 px circle this parks the circle at Top −80, fully above the view.
            mOriginalOffsetTop = mCurrentTargetOffsetTop = -mCircleDiameter;

            // mFrom is still 0 here, so MoveToStart(1f) computes 0 + (mOriginalOffsetTop − 0) × 1
            // and moves the circle exactly onto mOriginalOffsetTop.
            MoveToStart(1f);

            // Reads the platform enabled attribute from the context theme; the TypedArray must be
            // recycled once read.
            TypedArray a = context.ObtainStyledAttributes(LAYOUT_ATTRS);
            // Goes through the Enabled override, so a false value also runs Reset.
            Enabled = a.GetBoolean(0, true);
            a.Recycle();

            mRefreshListener = new CustomAnimationRefreshListener(this);

            // Each of these two animations is built once and reused; their ApplyTransformation
            // calls back into this renderer.
            mAnimateToStartPosition = new AnimateToStartPosition(this);
            mAnimateToCorrectPosition = new AnimateToCorrectPosition(this);
        }

        public void Reset()
        {
            // Stops any running move or scale animation and the spinner before the circle is
            // hidden.
            mCircleView.ClearAnimation();
            mProgress.Stop();
            mCircleView.Visibility = ViewStates.Gone;
            // Restores full alpha so the next drag's alpha checks start from a known value.
            SetColorViewAlpha(MAX_ALPHA);
            // Return the circle to its start position
            if (mScale)
            {
                // In scale mode the circle is shrunk to nothing instead of being moved.
                SetAnimationProgress(0);
            }
            else
            {
                // The delta is computed from the cached top, moving the circle back onto
                // mOriginalOffsetTop.
                SetTargetOffsetTopAndBottom(mOriginalOffsetTop - mCurrentTargetOffsetTop);
            }
            // Resyncs the cache in both branches, since the scale branch does not move the view.
            mCurrentTargetOffsetTop = mCircleView.Top;
        }

        /// <summary>
        /// Disabling the view also hides and parks the indicator through Reset.
        /// </summary>
        public override bool Enabled { get => base.Enabled;
            set
            {
                base.Enabled = value;
                if (!Enabled)
                {
                    Reset();
                }
            }
        }


        private void SetColorViewAlpha(int targetAlpha)
        {
            mProgress.Alpha = targetAlpha;
        }

        /**
         * @param progress value from [0.0-1.0]
         */
        public void SetAnimationProgress(float progress)
        {
            // Scales about the view's pivot; 0 makes the circle invisible and 1 restores full
            // size.
            mCircleView.ScaleX = progress;
            mCircleView.ScaleY =  progress;
        }

        public void SetTargetOffsetTopAndBottom(int offset)
        {
            // BringToFront keeps the circle drawn above sibling content in its parent.
            mCircleView.BringToFront();
            // Moves the view by a relative delta, so callers pass target minus current Top.
            ViewCompat.OffsetTopAndBottom(mCircleView, offset);
            mCurrentTargetOffsetTop = mCircleView.Top;
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs changedProperty)
        {
            base.OnElementPropertyChanged(sender, changedProperty);

            // Only IsRefreshing changes from the element drive the indicator here; all other
            // properties go to the base renderer.
            if (changedProperty.PropertyName == "IsRefreshing")
            {
                // SetRefreshing ignores a value that equals mRefreshing, which stops the loop when
                // mRefreshing's setter itself wrote IsRefreshing.
                SetRefreshing(CurrentElement.IsRefreshing);
            }
        }

        /**
     * Sets the distance that the refresh indicator should be before starting the
     * indicator animation. The progress distance is from the spinner starting point and it supports both negative and
     * positive values.
     * Both start and end
     * positions must be positive and start < end.
     *
     * @param scale       Set to true if there should be a scale animation when progress
     *                    spinner is showing.
     * @param start The offset in pixels from the top of this view at which the
     *              progress spinner should appear.
     * @param end   The offset in pixels from the top of this view at which the
     *              progress spinner should come to rest after a successful swipe
     *              gesture.
     */
        public void setProgressViewOffset(bool scale, int start, int end)
        {
            mScale = scale;
            mOriginalOffsetTop = start;
            mSpinnerOffsetEnd = end;
            // From here on, mSpinnerOffsetEnd is treated as an absolute Top instead of an offset
            // from the start.
            mUsingCustomStart = true;
            // Reset runs after mScale is updated, so it parks the circle using the new mode.
            Reset();
            // Through the mRefreshing setter this also writes false to the element's IsRefreshing.
            mRefreshing = false;
        }

        /**
         * @return The offset in pixels from the top of this view at which the
         * progress spinner should appear.
         */
        public int getProgressViewStartOffset()
        {
            return mOriginalOffsetTop;
        }

        /**
         * @return The offset in pixels from the top of this view at which the
         * progress spinner should come to rest after a successful swipe
         * gesture.
         */
        public int getProgressViewEndOffset()
        {
            return mSpinnerOffsetEnd;
        }

        /**
         * The refresh indicator will come to rest at the given offset after the
         * refresh is started. The offset should be measured in pixels from the top
         * of this view.
         *
         * @param scale       Set to true if there should be a scale animation when progress
         *                    spinner is showing.
         * @param end The offset in pixels from the top of this view at which the
         *            progress spinner should come to rest after a successful swipe
         *            gesture.
         */
        public void setProgressViewEndTarget(bool scale, int end)
        {
            mSpinnerOffsetEnd = end;
            mScale = scale;
            // Only requests a redraw; the new end offset is applied at the next drag or refresh.
            mCircleView.Invalidate();
        }

        /// <summary>
        /// Read by MoveSpinner on each move, so a new value takes effect during the next drag.
        /// </summary>
        public void setSlingshotDistance(int slingshotDistance)
        {
            mCustomSlingshotDistance = slingshotDistance;
        }

        /**
         * One of DEFAULT or LARGE.
         */
        public void SetSize(int size)
        {
            // Unknown size codes return before any field changes.
            if (size != LARGE && size != DEFAULT)
            {
                return;
            }

            DisplayMetrics metrics = Resources.DisplayMetrics;
            if (size == LARGE)
            {
                // Example: at density 2, 56 dp gives 112 px; the new diameter is applied at the
                // next OnMeasure.
                mCircleDiameter = (int)(CIRCLE_DIAMETER_LARGE * metrics.Density);
            }
            else
            {
                mCircleDiameter = (int)(CIRCLE_DIAMETER * metrics.Density);
            }
            // force the bounds of the progress circle inside the circle view to
            // update by setting it to null before updating its size and then
            // re-setting it
            mCircleView.SetImageDrawable(null);
            // The same size code is handed to the drawable's style.
            mProgress.SetStyle(size);
            mCircleView.SetImageDrawable(mProgress);
        }

        /**
     * Create the widget's child views
     */
        private void CreateProgressView()
        {
            // Built from the stored context because it runs from the constructor.
            mCircleView = new CircleImageView(mcontext);
            mCircleView.SetScaleType(ScaleType.FitXy);
            mProgress = new CircularProgressDrawable(mcontext);
            mProgress.SetStyle(DEFAULT);
            mCircleView.SetImageDrawable(mProgress);
            // Hidden until a drag or refresh makes it visible.
            mCircleView.Visibility = ViewStates.Gone;
            // Parent is normally still null while the constructor runs, so the add is retried on
            // each OnInterceptTouchEvent.
            OnParentSet();
        }

        private void OnParentSet()
        {
            // The circle is attached to this view's parent, not to this view.
            ViewGroup parent = base.Parent as ViewGroup;
            // The mCircleView.Parent check prevents adding the same view twice, which would throw.
            if (Parent != null && parent != null && mCircleView.Parent == null)
            {
                parent.AddView(mCircleView);
            }
        }

        /**
     * Moves the progress circle from mFrom towards its start position.
     * @param interpolatedTime
     */
        public void MoveToStart(float interpolatedTime)
        {
            // Linear interpolation from mFrom to mOriginalOffsetTop; with mFrom 104, start −80 and
            // time 0.5: 104 + (int)(−184 × 0.5) = 12.
            int targetTop = mFrom + (int)((mOriginalOffsetTop - mFrom) * interpolatedTime);
            // Converted to a delta because SetTargetOffsetTopAndBottom moves by an offset.
            int offset = targetTop - mCircleView.Top;
            SetTargetOffsetTopAndBottom(offset);
        }

        public override bool OnInterceptTouchEvent(MotionEvent ev)
        {
            // Attaches the circle lazily now that the view is likely to be in a parent.
            OnParentSet();

            MotionEventActions action = ev.ActionMasked;


            // A new Down ends the returning-to-start block, so a fresh gesture is not rejected by
            // a finished animation.
            if (mReturningToStart && action == MotionEventActions.Down)
            {
                mReturningToStart = false;
            }

            // Dragging is only considered when pull-to-refresh is enabled, the list is at its top,
            // and no refresh or return animation is in progress; otherwise the list handles the
            // event normally.
            if (!CurrentElement.IsPullToRefreshEnabled || mReturningToStart || canChildScrollUp()
                    || mRefreshing || mNestedScrollInProgress)
            {
                // Fail fast if we're not in a state where a swipe is possible
                return base.OnInterceptTouchEvent(ev);
            }

            switch (action)
            {
                case MotionEventActions.Down:
                    // Snaps the circle back to its start before a new gesture, cancelling any
                    // leftover offset.
                    SetTargetOffsetTopAndBottom(mOriginalOffsetTop - mCircleView.Top);
                    // The first pointer of a new gesture becomes the one that is followed.
                    mActivePointerId = ev.GetPointerId(0);
                    mIsBeingDragged = false;

                    // FindPointerIndex returns a negative value when the id is absent from this
                    // event.
                    int index = ev.FindPointerIndex(mActivePointerId);
                    if (index < 0)
                    {
                        return false;
                    }
                    // mInitialDownY is only recorded here; OnTouchEvent relies on this having run
                    // for the same Down.
                    mInitialDownY = ev.GetY(index);
                    break;

                case MotionEventActions.Move:
                    if (mActivePointerId == INVALID_POINTER)
                    {
                        return false;
                    }

                    index = ev.FindPointerIndex(mActivePointerId);
                    if (index < 0)
                    {
                        return false;
                    }
                    float y = ev.GetY(index);
                    // Intercepting does not move the spinner; it only decides whether the drag has
                    // started.
                    StartDragging(y);
                    break;

                case MotionEventActions.PointerUp:
                    // Lets another finger take over when the followed one lifts.
                    OnSecondaryPointerUp(ev);
                    break;

                case MotionEventActions.Up:
                case MotionEventActions.Cancel:
                    mIsBeingDragged = false;
                    mActivePointerId = INVALID_POINTER;
                    break;
            }

            // Once a drag begins this returns true, so later events go to this view's OnTouchEvent
            // instead of the list's children.
            return mIsBeingDragged || base.OnInterceptTouchEvent(ev);
        }

        public override bool OnTouchEvent(MotionEvent e)
        {
            MotionEventActions action = e.ActionMasked;

            // Stays −1 for Down and Cancel, which do not look up a pointer.
            int pointerIndex = -1;



            if (mReturningToStart && action == MotionEventActions.Down)
            {
                mReturningToStart = false;
            }

            // Same gate as in OnInterceptTouchEvent, applied again because events can reach here
            // directly.
            if (!CurrentElement.IsPullToRefreshEnabled || mReturningToStart || canChildScrollUp()
                    || mRefreshing || mNestedScrollInProgress)
            {
                // Fail fast if we're not in a state where a swipe is possible
                return base.OnTouchEvent(e);
            }

            switch (action)
            {
                // Only the pointer id is reset here; the down Y comes from OnInterceptTouchEvent.
                case MotionEventActions.Down:
                    mActivePointerId = e.GetPointerId(0);
                    mIsBeingDragged = false;
                    break;

                case MotionEventActions.Move:
                    pointerIndex = e.FindPointerIndex(mActivePointerId);
                    if (pointerIndex < 0)
                    {
                        return base.OnTouchEvent(e);
                    }

                    float y = e.GetY(pointerIndex);
                    // May start the drag on this same Move, in which case the spinner moves in
                    // this call.
                    StartDragging(y);

                    if (mIsBeingDragged)
                    {
                        // Example: down at 100 px, slop 16, finger at 200 px: mInitialMotionY is
                        // 116, so overscroll is (200 − 116) × 0.5 = 42.
                        float overscrollTop = (y - mInitialMotionY) * DRAG_RATE;
                        // Dragging back above the start point hands the event to the list instead
                        // of moving the spinner.
                        if (overscrollTop > 0)
                        {
                            MoveSpinner(overscrollTop);
                        }
                        else
                        {
                            return base.OnTouchEvent(e);
                        }
                    }
                    break;

                case MotionEventActions.PointerDown:
                    // The newly pressed pointer becomes the followed one, so the spinner tracks
                    // the latest finger.
                    pointerIndex = (int)e.ActionIndex;
                    if (pointerIndex < 0)
                    {
                        return base.OnTouchEvent(e);
                    }
                    mActivePointerId = e.GetPointerId(pointerIndex);
                    break;

                case MotionEventActions.PointerUp:
                    OnSecondaryPointerUp(e);
                    break;

                case MotionEventActions.Up:
                    pointerIndex = e.FindPointerIndex(mActivePointerId);
                    if (pointerIndex < 0)
                    {
                        return base.OnTouchEvent(e);
                    }

                    // The release position, not the last Move, decides whether the refresh
                    // triggers.
                    if (mIsBeingDragged)
                    {
                        float overscrollTop = (e.GetY(pointerIndex) - mInitialMotionY)
                                * DRAG_RATE;
                        mIsBeingDragged = false;
                        FinishSpinner(overscrollTop);
                    }
                    // Up is still passed to the base renderer so the list finishes its own gesture
                    // handling.
                    mActivePointerId = INVALID_POINTER;
                    return base.OnTouchEvent(e);
                case MotionEventActions.Cancel:
                    return base.OnTouchEvent(e);
            }

            // Consuming the event keeps later events of this gesture coming to this view.
            return true;
        }
        /**
        * @return Whether it is possible for the child view of this layout to
        * scroll up.
        */
        public bool canChildScrollUp()
        {
            // A negative direction asks whether the list can scroll toward its start, i.e. true
            // unless it is at the top, which is where a pull is allowed.
            return this.CanScrollVertically(-1);
        }


        private void StartDragging(float y)
        {
            // Only a downward move greater than the slop starts the drag; upward moves never do.
            if (y - mInitialDownY > mTouchSlop && !mIsBeingDragged)
            {
                // Shifting by the slop makes overscroll start from zero when dragging begins
                // rather than jumping by the slop.
                mInitialMotionY = mInitialDownY + mTouchSlop;
                mIsBeingDragged = true;

                // Starts the drawable faded, at 76 of 255, until the pull passes the trigger
                // distance.
                mProgress.Alpha = STARTING_PROGRESS_ALPHA;
            }
        }

        private void OnSecondaryPointerUp(MotionEvent ev)
        {
            // For PointerUp, ActionIndex is the index of the lifting pointer.
            int pointerIndex = (int)ev.ActionIndex;
            int pointerId = ev.GetPointerId(pointerIndex);
            // Lifting a finger that is not being followed changes nothing.
            if (pointerId == mActivePointerId)
            {
                // This was our active pointer going up. Choose a new
                // active pointer and adjust accordingly.
                int newPointerIndex = pointerIndex == 0 ? 1 : 0;
                // Takes the pointer at index 1 when index 0 lifted, otherwise index 0.
                mActivePointerId = ev.GetPointerId(newPointerIndex);
            }
        }

        /// <summary>
        /// Maps overscroll to the circle's Top, scale, alpha, arc length, arrow size and rotation;
        /// beyond the trigger distance extra pull gives diminishing movement.
        /// </summary>
        private void MoveSpinner(float overscrollTop)
        {
            mProgress.ArrowEnabled = true;
            // mTotalDragDistance is positive after the constructor, so the division is defined.
            float originalDragPercent = overscrollTop / mTotalDragDistance;

            // Clamped to 0..1; with a 128 px trigger distance, 64 px gives 0.5 and 192 px gives 1.
            float dragPercent = Math.Min(1f, Math.Abs(originalDragPercent));
            // Arc and arrow stay at zero for the first 40% of the pull, then reach 1 at full pull:
            // 0.5 gives (0.1) × 5/3 ≈ 0.167.
            float adjustedPercent = (float)Math.Max(dragPercent - .4, 0) * 5 / 3;
            // Negative until overscroll passes the trigger distance; e.g. 192 − 128 = 64.
            float extraOS = Math.Abs(overscrollTop) - mTotalDragDistance;
            // With defaults this is mSpinnerOffsetEnd (128 px at density 2); with a custom start
            // it is the distance from start to end.
            float slingshotDist = mCustomSlingshotDistance > 0
                    ? mCustomSlingshotDistance
                    : mUsingCustomStart ? mSpinnerOffsetEnd - mOriginalOffsetTop : mSpinnerOffsetEnd;
            // Excess overscroll as a fraction of the slingshot distance, clamped to 0..2; 64 / 128
            // = 0.5.
            float tensionSlingshotPercent = Math.Max(0, Math.Min(extraOS, slingshotDist * 2)
                    / slingshotDist);
            // A parabola in the excess: 0.5 gives (0.125 − 0.015625) × 2 ≈ 0.219, and the curve
            // flattens as the excess grows.
            float tensionPercent = (float)((tensionSlingshotPercent / 4) - Math.Pow(
                    (tensionSlingshotPercent / 4), 2)) * 2f;
            // 128 × 0.219 × 2 = 56 px of extra travel past the trigger point.
            float extraMove = (slingshotDist) * tensionPercent * 2;

            // Example with start −80: a 64 px pull gives −80 + 64 = −16, and a 192 px pull gives
            // −80 + 128 + 56 = 104.
            int targetY = mOriginalOffsetTop + (int)((slingshotDist * dragPercent) + extraMove);


            // The first move of a drag reveals the circle hidden by Reset or CreateProgressView.
            if (mCircleView.Visibility != ViewStates.Visible)
            {
                mCircleView.Visibility = ViewStates.Visible;
            }
            // Without scale mode the circle must be full size, undoing any scale left by earlier
            // animations.
            if (!mScale)
            {
                mCircleView.ScaleX = 1f;
                mCircleView.ScaleY = 1f;
            }

            if (mScale)
            {
                // Grows the circle in step with the pull; 64 of 128 px gives half size.
                SetAnimationProgress(Math.Min(1f, overscrollTop / mTotalDragDistance));

            }
            // Below the trigger distance the drawable fades to the starting alpha, and at or past
            // it fades to full alpha; each fade starts only if the same fade is not already
            // running.
            if (overscrollTop < mTotalDragDistance)
            {
                if (mProgress.Alpha > STARTING_PROGRESS_ALPHA
                        && !IsAnimationRunning(mAlphaStartAnimation))
                {
                    // Animate the alpha
                    StartProgressAlphaStartAnimation();
                }
            }
            else if (mProgress.Alpha < MAX_ALPHA && !IsAnimationRunning(mAlphaMaxAnimation))
            {
                // Animate the alpha
                StartProgressAlphaMaxAnimation();
            }

            // At full pull 1 × 0.8 = 0.8, equal to MAX_PROGRESS_ANGLE.
            float strokeStart = adjustedPercent * .8f;
            mProgress.SetStartEndTrim(0f, Math.Min(MAX_PROGRESS_ANGLE, strokeStart));
            mProgress.ArrowScale = Math.Min(1f, adjustedPercent);

            // Example: adjusted 1 and tension 0.219 give (−0.25 + 0.4 + 0.4375) × 0.5 ≈ 0.294.
            float rotation = (-0.25f + .4f * adjustedPercent + tensionPercent * 2) * .5f;
            mProgress.ProgressRotation = rotation;
            // Applied last, as a delta from the cached Top, after every appearance change.
            SetTargetOffsetTopAndBottom(targetY - mCurrentTargetOffsetTop);

        }

        private void FinishSpinner(float overscrollTop)
        {
            // Strictly greater: releasing exactly at the trigger distance cancels.
            if (overscrollTop > mTotalDragDistance)
            {
                // notify true makes the refresh listener execute PullToRefreshCommand once the
                // circle has settled.
                SetRefreshing(true, true /* notify */);
            }
            else
            {
                // cancel refresh
                mRefreshing = false;
                // Clears the arc so nothing is drawn while the circle returns.
                mProgress.SetStartEndTrim(0f, 0f);
                Android.Views.Animations.Animation.IAnimationListener listener = null;
                // In scale mode the return animation shrinks the circle itself, so the follow-up
                // scale-down is only chained when not scaling.
                if (!mScale)
                {
                    listener = new CustomAnimationListener(this);
                }
                // Starts from the circle's current Top so the return begins where the drag ended.
                AnimateOffsetToStartPosition(mCurrentTargetOffsetTop, listener);
                mProgress.ArrowEnabled = false;
            }
        }

        /// <summary>
        /// False for a null animation, so the first fade of a drag can always start.
        /// </summary>
        bool IsAnimationRunning(Android.Views.Animations.Animation animation)
        {
            return animation != null && animation.HasStarted && !animation.HasEnded;
        }

        void StartProgressAlphaStartAnimation()
        {
            mAlphaStartAnimation = StartAlphaAnimation(mProgress.Alpha, STARTING_PROGRESS_ALPHA);
        }

        void StartProgressAlphaMaxAnimation()
        {
            mAlphaMaxAnimation = StartAlphaAnimation(mProgress.Alpha, MAX_ALPHA);
        }


        Android.Views.Animations.Animation StartAlphaAnimation(int startingAlpha, int endingAlpha)
        {

            // Alpha steps from the current value to the target over 300 ms, applied per frame by
            // ApplyTransformation.
            Android.Views.Animations.Animation alpha = new AlphaAnimation(this,startingAlpha, endingAlpha);
            alpha.Duration = ALPHA_ANIMATION_DURATION;
            // Clear out the previous animation listeners.

            mCircleView.SetAnimationListener(null);
            // ClearAnimation cancels whatever was running on the circle, such as a
            // return-to-start, before the fade starts.
            mCircleView.ClearAnimation();
            mCircleView.StartAnimation(alpha);
            return alpha;
        }

        void AnimateOffsetToStartPosition(int from, Android.Views.Animations.Animation.IAnimationListener listener)
        {
            // Scale mode shrinks while moving; otherwise only the position animates, with the
            // decelerating curve.
            if (mScale)
            {
                // Scale the item back down
                StartScaleDownReturnToStartAnimation(from, listener);
            }
            else
            {
                // Read each frame by MoveToStart through AnimateToStartPosition.
                mFrom = from;
                // The reused animation must be reset before restarting, or it would begin as
                // already finished.
                mAnimateToStartPosition.Reset();
                mAnimateToStartPosition.Duration = ANIMATE_TO_START_DURATION;
                mAnimateToStartPosition.Interpolator = mDecelerateInterpolator;
                // With a null listener the listener already attached to the circle, if any, stays
                // attached.
                if (listener != null)
                {
                    mCircleView.SetAnimationListener(listener);
                }
                mCircleView.ClearAnimation();
                mCircleView.StartAnimation(mAnimateToStartPosition);
            }
        }

    void StartScaleDownReturnToStartAnimation(int from, Android.Views.Animations.Animation.IAnimationListener listener)
        {
            // Both the shrink and the move read mFrom, so it must be set before the animation
            // starts.
            mFrom = from;


            // Created anew so it captures the circle's scale at this moment as its starting scale.
            mScaleDownToStartAnimation = new ScaleDownReturnToStartAnimation(this);
            mScaleDownToStartAnimation.Duration = SCALE_DOWN_DURATION;
            if (listener != null)
            {
                mCircleView.SetAnimationListener(listener);
            }
            mCircleView.ClearAnimation();
            mCircleView.StartAnimation(mScaleDownToStartAnimation);
        }



        void StartScaleUpAnimation(Android.Views.Animations.Animation.IAnimationListener listener)
        {
            // Made visible and fully opaque before scaling up from zero.
            mCircleView.Visibility = ViewStates.Visible;
            mProgress.Alpha = MAX_ALPHA;


            // Scales from 0 to 1 over the platform medium animation time.
            mScaleAnimation = new ScaleUpAnimation(this);
            mScaleAnimation.Duration = mMediumAnimationDuration;
            if (listener != null)
            {
                mCircleView.SetAnimationListener(listener);
            }
            mCircleView.ClearAnimation();
            mCircleView.StartAnimation(mScaleAnimation);
        }

        public void StartScaleDownAnimation(Android.Views.Animations.Animation.IAnimationListener listener)
        {
            mScaleDownAnimation = new ScaleDownAnimation(this);
            mScaleDownAnimation.Duration = SCALE_DOWN_DURATION;
            // Unlike the other starters this always replaces the listener, so a null argument
            // detaches the previous one.
            mCircleView.SetAnimationListener(listener);
            mCircleView.ClearAnimation();
            mCircleView.StartAnimation(mScaleDownAnimation);
        }

        void AnimateOffsetToCorrectPosition(int from, Android.Views.Animations.Animation.IAnimationListener listener)
        {
            mFrom = from;

            // Reset before restart, as with the return animation; the target is recomputed each
            // frame from the current offsets.
            mAnimateToCorrectPosition.Reset();
            mAnimateToCorrectPosition.Duration = ANIMATE_TO_TRIGGER_DURATION;
            mAnimateToCorrectPosition.Interpolator = mDecelerateInterpolator;

            if (listener != null)
            {
                mCircleView.SetAnimationListener(listener);
            }
            mCircleView.ClearAnimation();
            mCircleView.StartAnimation(mAnimateToCorrectPosition);
        }

        /// <summary>
        /// Both the renderer and the element hold the refresh state; the setter keeps them equal.
        /// </summary>
        public bool mRefreshing { 
            get {
                    return _mRefreshing;
            }

            set {
                // The backing field is written first, so the IsRefreshing change event that
                // follows finds mRefreshing already equal and SetRefreshing does nothing.
                _mRefreshing = value;
                // Skipping equal values avoids raising another property change on the element.
                if (CurrentElement.IsRefreshing != value)
                {
                    CurrentElement.IsRefreshing = value;
                }
            }
        }

        /**
         * Notify the widget that refresh state has changed. Do not call this when
         * refresh is triggered by a swipe gesture.
         *
         * @param refreshing Whether or not the view should show refresh progress.
         */
        public void SetRefreshing(bool refreshing)
        {
            
            // A programmatic start jumps the circle to its resting place and scales it up; every
            // other case goes to the two-argument overload.
            if (refreshing && mRefreshing != refreshing)
            {
                // scale and show
                mRefreshing = refreshing;
                int endTarget = 0;
                // Default mode treats the end offset as relative to the start: 128 + (−80) = 48
                // px.
                if (!mUsingCustomStart)
                {
                    endTarget = mSpinnerOffsetEnd + mOriginalOffsetTop;
                }
                else
                {
                    endTarget = mSpinnerOffsetEnd;
                }
                // Moves the hidden circle directly to the end; only the scale is animated.
                SetTargetOffsetTopAndBottom(endTarget - mCurrentTargetOffsetTop);
                // A refresh started by code must not run PullToRefreshCommand again.
                mNotify = false;
                StartScaleUpAnimation(mRefreshListener);

            }
            else
            {
                // Handles stopping a refresh, and is a no-op when refreshing is true and already
                // on.
                SetRefreshing(refreshing, false /* notify */);
            }
        }

        /**
         * Pulls down then notifys
         */
        void SetRefreshing(bool refreshing, bool notify)
        {
            // Repeated calls with the current state do nothing, which also ends the IsRefreshing
            // feedback loop.
            if (mRefreshing != refreshing)
            {
                mNotify = notify;
                mRefreshing = refreshing;
                
                if (mRefreshing)
                {
                    // The circle glides from where the drag left it to the resting offset, then
                    // the listener starts the spinner.
                    AnimateOffsetToCorrectPosition(mCurrentTargetOffsetTop, mRefreshListener);
                }
                else
                {
                    // Stopping shrinks the circle; the listener then runs Reset because
                    // mRefreshing is false.
                    StartScaleDownAnimation(mRefreshListener);
                }
            }
        }

        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            base.OnLayout(changed, l, t, r, b);
            // The circle is positioned only when this view's bounds change; other moves go through
            // offsets.
            if (changed)
            {
                var circleWidth = mCircleView.MeasuredWidth;
                var circleHeight = mCircleView.MeasuredHeight;

                // Centred horizontally: width 1080 and circle 80 give left 500 and right 580, with
                // Top from the cached offset.
                this.mCircleView.Layout((this.MeasuredWidth / 2 - circleWidth / 2), this.mCurrentTargetOffsetTop,
                    (this.MeasuredWidth / 2 + circleWidth / 2), mCurrentTargetOffsetTop + circleHeight);
            }
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
            // Exact specs force the circle to mCircleDiameter in both directions regardless of its
            // drawable.
            mCircleView.Measure(MeasureSpec.MakeMeasureSpec(mCircleDiameter, MeasureSpecMode.Exactly), MeasureSpec.MakeMeasureSpec(mCircleDiameter, MeasureSpecMode.Exactly));
            mCircleViewIndex = -1;

        }
    }

    /// <summary>
    /// Chained after the return-to-start animation when not in scale mode, shrinking the circle
    /// once it is back.
    /// </summary>
    class CustomAnimationListener : Java.Lang.Object, Android.Views.Animations.Animation.IAnimationListener
    {
        SwipeRefreshCollectionViewRenderer mSwipeRefreshCollectionViewRenderer;
        public CustomAnimationListener(SwipeRefreshCollectionViewRenderer swipeRefreshCollectionViewRenderer)
        {
            mSwipeRefreshCollectionViewRenderer = swipeRefreshCollectionViewRenderer;
        }
        public void OnAnimationEnd(Android.Views.Animations.Animation animation)
        {
            // Checked again at the end, so a mode change during the animation skips the
            // scale-down.
            if (!mSwipeRefreshCollectionViewRenderer.mScale)
            {

                // A null listener detaches this listener, so it runs only once.
                mSwipeRefreshCollectionViewRenderer.StartScaleDownAnimation(null);
            }
        }

        public void OnAnimationRepeat(Android.Views.Animations.Animation animation)
        {
        }

        public void OnAnimationStart(Android.Views.Animations.Animation animation)
        {
        }
    }

   /// <summary>
   /// Attached to every animation that starts, finishes or stops a refresh; the renderer's
   /// mRefreshing decides the outcome at the end.
   /// </summary>
   public class CustomAnimationRefreshListener : Java.Lang.Object, Android.Views.Animations.Animation.IAnimationListener
    {
        SwipeRefreshCollectionViewRenderer mSwipeRefreshCollectionViewRenderer;
        public CustomAnimationRefreshListener(SwipeRefreshCollectionViewRenderer swipeRefreshCollectionViewRenderer)
        {
            mSwipeRefreshCollectionViewRenderer = swipeRefreshCollectionViewRenderer;
        }
        public void OnAnimationEnd(Android.Views.Animations.Animation animation)
        {

            // Still refreshing at the end of the animation means the circle is at rest and should
            // spin.
            if (mSwipeRefreshCollectionViewRenderer.mRefreshing)
            {
                // Make sure the progress view is fully visible
                mSwipeRefreshCollectionViewRenderer.mProgress.Alpha =SwipeRefreshCollectionViewRenderer.MAX_ALPHA;
                mSwipeRefreshCollectionViewRenderer.mProgress.Start();
                // Only swipe-triggered refreshes set mNotify, and a missing command is skipped.
                if (mSwipeRefreshCollectionViewRenderer.mNotify && mSwipeRefreshCollectionViewRenderer.CurrentElement.PullToRefreshCommand != null)
                {

                    mSwipeRefreshCollectionViewRenderer.CurrentElement.PullToRefreshCommand.Execute(null);
                }
                
                // Resyncs the cache with where the animation actually left the circle.
                mSwipeRefreshCollectionViewRenderer.mCurrentTargetOffsetTop = mSwipeRefreshCollectionViewRenderer.mCircleView.Top;
            }
            else
            {
                // A stopped refresh hides the circle and returns it to its start.
                mSwipeRefreshCollectionViewRenderer.Reset();
            }
        }

        public void OnAnimationRepeat(Android.Views.Animations.Animation animation)
        {
        }

        public void OnAnimationStart(Android.Views.Animations.Animation animation)
        {
        }
    }


    /// <summary>
    /// Moves the circle from mFrom to mOriginalOffsetTop; timing and curve are set by the renderer
    /// before each start.
    /// </summary>
    public class AnimateToStartPosition: Android.Views.Animations.Animation
    {
        SwipeRefreshCollectionViewRenderer mSwipeRefreshCollectionViewRenderer;
        public AnimateToStartPosition(SwipeRefreshCollectionViewRenderer swipeRefreshCollectionViewRenderer)
        {
            mSwipeRefreshCollectionViewRenderer = swipeRefreshCollectionViewRenderer;
        }

        protected override void ApplyTransformation(float interpolatedTime, Android.Views.Animations.Transformation t)
        {
            mSwipeRefreshCollectionViewRenderer.MoveToStart(interpolatedTime);
        }
    }
    /// <summary>
    /// Moves the circle from mFrom to the refresh resting offset while shrinking the drawable's
    /// arrow.
    /// </summary>
    public class AnimateToCorrectPosition: Android.Views.Animations.Animation
    {
        SwipeRefreshCollectionViewRenderer mSwipeRefreshCollectionViewRenderer;

        public AnimateToCorrectPosition(SwipeRefreshCollectionViewRenderer swipeRefreshCollectionViewRenderer)
        {
            mSwipeRefreshCollectionViewRenderer = swipeRefreshCollectionViewRenderer;
        }

        protected override void ApplyTransformation(float interpolatedTime, Android.Views.Animations.Transformation t)
        {
            base.ApplyTransformation(interpolatedTime, t);

            var targetTop = 0;
            // Default mode subtracts the start offset's magnitude: 128 − |−80| = 48, matching
            // SetRefreshing's target for a negative start.
            if (!mSwipeRefreshCollectionViewRenderer.mUsingCustomStart)
            {
                targetTop = (mSwipeRefreshCollectionViewRenderer.mSpinnerOffsetEnd - Math.Abs(mSwipeRefreshCollectionViewRenderer.mOriginalOffsetTop));
            }
            else
            {
                targetTop = (mSwipeRefreshCollectionViewRenderer.mSpinnerOffsetEnd);
            }
            int endTarget = targetTop;
            // Example: mFrom 104, target 48, time 0.5 gives 104 + (int)(−28) = 76, minus the
            // current Top as a delta.
            int offset = mSwipeRefreshCollectionViewRenderer.mFrom + (int)((endTarget - mSwipeRefreshCollectionViewRenderer.mFrom) * interpolatedTime) - mSwipeRefreshCollectionViewRenderer.mCircleView.Top;
            mSwipeRefreshCollectionViewRenderer.SetTargetOffsetTopAndBottom(offset);

            // The arrow shrinks from full size to nothing as the circle settles.
            mSwipeRefreshCollectionViewRenderer.mProgress.ArrowScale = 1 - interpolatedTime;
        }
    }

    /// <summary>
    /// Grows the circle from 0 to full size as time runs from 0 to 1.
    /// </summary>
    public class ScaleUpAnimation: Android.Views.Animations.Animation
    {
        SwipeRefreshCollectionViewRenderer mSwipeRefreshCollectionViewRenderer;
        public ScaleUpAnimation(SwipeRefreshCollectionViewRenderer swipeRefreshCollectionViewRenderer)
        {
            mSwipeRefreshCollectionViewRenderer = swipeRefreshCollectionViewRenderer;
        }
        protected override void ApplyTransformation(float interpolatedTime, Android.Views.Animations.Transformation t)
        {
            mSwipeRefreshCollectionViewRenderer.SetAnimationProgress(interpolatedTime);
            base.ApplyTransformation(interpolatedTime, t);
        }
    }

    /// <summary>
    /// Shrinks the circle from full size to 0 without moving it.
    /// </summary>
    public class ScaleDownAnimation: Android.Views.Animations.Animation
    {
        SwipeRefreshCollectionViewRenderer mSwipeRefreshCollectionViewRenderer;
        public ScaleDownAnimation(SwipeRefreshCollectionViewRenderer swipeRefreshCollectionViewRenderer)
        {
            mSwipeRefreshCollectionViewRenderer = swipeRefreshCollectionViewRenderer;
        }
        protected override void ApplyTransformation(float interpolatedTime, Android.Views.Animations.Transformation t)
        {
            mSwipeRefreshCollectionViewRenderer.SetAnimationProgress(1 - interpolatedTime);
        }

    }
    /// <summary>
    /// Shrinks the circle from its current scale while moving it back to the start offset.
    /// </summary>
    public class ScaleDownReturnToStartAnimation: Android.Views.Animations.Animation
    {
        SwipeRefreshCollectionViewRenderer mSwipeRefreshCollectionViewRenderer;

        float mStartingScale;

        public ScaleDownReturnToStartAnimation(SwipeRefreshCollectionViewRenderer swipeRefreshCollectionViewRenderer)
        {
            mSwipeRefreshCollectionViewRenderer = swipeRefreshCollectionViewRenderer;
            // Captured when constructed, so the renderer creates a new instance for each return.
            mStartingScale = swipeRefreshCollectionViewRenderer.mCircleView.ScaleX;
        }
        protected override void ApplyTransformation(float interpolatedTime, Android.Views.Animations.Transformation t)
        {
            // Linear from the captured scale to 0: a starting scale of 0.8 at time 0.25 gives 0.6.
            var endAnimationScale = mStartingScale - mStartingScale * interpolatedTime;
            mSwipeRefreshCollectionViewRenderer.SetAnimationProgress(endAnimationScale);
            mSwipeRefreshCollectionViewRenderer.MoveToStart(interpolatedTime);
        }
    }

    /// <summary>
    /// Fades the progress drawable's alpha between two values per frame; it does not change the
    /// view's own alpha.
    /// </summary>
    public class  AlphaAnimation : Android.Views.Animations.Animation
    {
        SwipeRefreshCollectionViewRenderer mSwipeRefreshCollectionViewRenderer;
        int mStartingAlpha;
        int mEndingAlpha;

        public AlphaAnimation(SwipeRefreshCollectionViewRenderer swipeRefreshCollectionViewRenderer, int startingAlpha, int endingAlpha)
        {
            mSwipeRefreshCollectionViewRenderer = swipeRefreshCollectionViewRenderer;
            mStartingAlpha = startingAlpha;
            mEndingAlpha = endingAlpha;
        }

        protected override void ApplyTransformation(float interpolatedTime, Android.Views.Animations.Transformation t)
        {
            base.ApplyTransformation(interpolatedTime, t);

            // Example: 255 to 76 at time 0.5 gives 255 + (−179 × 0.5) = 165.5, truncated to 165.
            mSwipeRefreshCollectionViewRenderer.mProgress.SetAlpha((int)(mStartingAlpha
                    + ((mEndingAlpha - mStartingAlpha) * interpolatedTime)));
        }
    }

}
