/*
 * Android touch listener for an EditText that toggles password masking when a finger lifts over
 * the drawable at its right edge, and swaps that icon to match. Other actions, other views and
 * touches elsewhere return false, so normal handling continues.
 */
using System;
using Android.Views;
using Android.Widget;
using Android.Text.Method;
using Xamarin.Forms.Platform.Android;

namespace Peldavik.Xamarin.UIControls.Helpers
{
    public class OnDrawableEndTouchListener : Java.Lang.Object, Android.Views.View.IOnTouchListener
    {
        public bool OnTouch(View v, MotionEvent e)
        {
            if (v is EditText && e.Action == MotionEventActions.Up)
            {
                EditText editText = (EditText)v;
                // Index 2 of GetCompoundDrawables is the right drawable. The hit zone is its width
                // plus a 30 px margin: with Right 500 and width 60, a lift at X ≥ 410 toggles.
                if (e.GetX() >= (editText.Right - editText.GetCompoundDrawables()[2].Bounds.Width() - 30))
                {
                    // A null TransformationMethod means the text is visible, so it gets masked and
                    // shows the show icon; otherwise masking is removed and the hide icon is set.
                    if (editText.TransformationMethod == null)
                    {
                        editText.TransformationMethod = PasswordTransformationMethod.Instance;
                        editText.SetCompoundDrawablesRelativeWithIntrinsicBounds(0, 0, global::Xamarin.Forms.Platform.Android.Resource.Drawable.avd_show_password, 0);
                    }
                    else
                    {
                        editText.TransformationMethod = null;
                        editText.SetCompoundDrawablesRelativeWithIntrinsicBounds(0, 0, global::Xamarin.Forms.Platform.Android.Resource.Drawable.avd_hide_password, 0);
                    }
                    // Returning true consumes the up event, so the tap does not also reach the
                    // EditText.
                    return true;
                }
            }
            return false;
        }
    }
}
