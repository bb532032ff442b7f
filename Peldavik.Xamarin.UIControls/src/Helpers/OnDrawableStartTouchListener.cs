/*
 * Performs the same masking toggle as the end listener, but for the drawable at an EditText's left
 * edge. A finger lifting within that drawable's width plus 20 px switches password masking and the
 * matching icon, and consumes the event. DpToPixels separately converts density-independent pixels
 * to pixels using the context's display metrics.
 */
using Android.Content;
using Android.Text.Method;
using Android.Util;
using Android.Views;
using Android.Widget;
using Java.Lang;
using Xamarin.Forms.Platform.Android;

namespace Peldavik.Xamarin.UIControls.Helpers
{
    public class OnDrawableStartTouchListener : Java.Lang.Object, Android.Views.View.IOnTouchListener
    {

        public bool OnTouch(View v, MotionEvent e)
        {
            if (v is EditText && e.Action == MotionEventActions.Up)
            {
                EditText editText = (EditText)v;
                // Index 0 of GetCompoundDrawables is the left drawable; with a width of 60, lifts
                // at X ≤ 80 toggle.
                if (e.GetX() <= (editText.GetCompoundDrawables()[0].Bounds.Width() + 20))
                {
                    // A null TransformationMethod means the text is currently shown, so this
                    // branch masks it.
                    if (editText.TransformationMethod == null)
                    {
                        editText.TransformationMethod = PasswordTransformationMethod.Instance;
                        editText.SetCompoundDrawablesRelativeWithIntrinsicBounds(global::Xamarin.Forms.Platform.Android.Resource.Drawable.avd_show_password, 0, 0, 0);
                    }
                    else
                    {
                        editText.TransformationMethod = null;
                        editText.SetCompoundDrawablesRelativeWithIntrinsicBounds(global::Xamarin.Forms.Platform.Android.Resource.Drawable.avd_hide_password, 0, 0, 0);
                    }
                    return true;
                }
            }
            return false;
        }

        public static int DpToPixels(Context context, int valueInDp)
        {
            DisplayMetrics displayMetrics = context.Resources.DisplayMetrics;
            // ApplyDimension multiplies by the display density and the cast truncates: at density
            // 1.5, 10 dp gives 15 and 7 dp gives 10.5, which becomes 10.
            return (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, valueInDp, displayMetrics);
        }
    }
}
