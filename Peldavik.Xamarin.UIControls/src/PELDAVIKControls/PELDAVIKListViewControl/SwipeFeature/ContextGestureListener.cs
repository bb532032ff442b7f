using Android.Views;
using System;

namespace Peldavik.Xamarin.UIControls.PELDAVIKControls.PELDAVIKListViewControl.SwipeFeature
{
    /// <summary>Context gesture listener.</summary>
    /// <seealso cref="Android.Views.GestureDetector.SimpleOnGestureListener"/>
    class ContextGestureListener : GestureDetector.SimpleOnGestureListener
    {
        /// <summary>Event queue for all listeners interested in Flinged events.</summary>
        internal event Action Flinged;

        /// <summary>Called when a fling gesture is detected.</summary>
        /// <param name="e1">The first down motion event that started the fling.</param>
        /// <param name="e2">The move motion event that triggered the fling.</param>
        /// <param name="velocityX">X-coordinate of the velocity.</param>
        /// <param name="velocityY">Y-coordinate of the velocity.</param>
        /// <returns>A bool.</returns>
        public override bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY)
        {
            // This is raised with no arguments for a fling in any direction, so subscribers learn
            // neither the direction nor the velocity. The null check covers the case of no
            // subscribers.
            Flinged?.Invoke();
            // The base result is returned, so the fling is not reported as consumed.
            return base.OnFling(e1, e2, velocityX, velocityY);
        }
    }
}
