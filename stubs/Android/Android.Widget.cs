// Stands in for Android's widgets: text fields with their compound icons and masking, buttons, switch, image view.
using Android.Content;
using Android.Graphics.Drawables;
using Android.Text.Method;
using Android.Views;

namespace Android.Text.Method
{
    public interface ITransformationMethod
    {
    }

    public class PasswordTransformationMethod : Java.Lang.Object, ITransformationMethod
    {
        public static PasswordTransformationMethod Instance { get; } = new PasswordTransformationMethod();
    }
}

namespace Android.Widget
{
    public class TextView : View
    {
        readonly Drawable[] compoundDrawables = new Drawable[4];

        public TextView(Context context) : base(context)
        {
        }

        public ITransformationMethod TransformationMethod { get; set; }

        /// <summary>Left, top, right and bottom icons.</summary>
        public Drawable[] GetCompoundDrawables() => (Drawable[])compoundDrawables.Clone();

        /// <summary>Resource ids, 0 for none; left to right, so start is left and end is right.</summary>
        public void SetCompoundDrawablesRelativeWithIntrinsicBounds(int start, int top, int end, int bottom)
        {
            int[] ids = { start, top, end, bottom };
            for (int i = 0; i < 4; i++)
            {
                var drawable = ids[i] == 0 ? null : Resources.GetDrawable(ids[i]);
                drawable?.SetBounds(0, 0, drawable.IntrinsicWidth, drawable.IntrinsicHeight);
                compoundDrawables[i] = drawable;
            }
        }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context)
        {
        }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context)
        {
        }
    }

    public class CompoundButton : Button
    {
        public CompoundButton(Context context) : base(context)
        {
        }
    }

    public class Switch : CompoundButton
    {
        public Switch(Context context) : base(context)
        {
        }

        public Drawable TrackDrawable { get; set; }
    }

    public class CheckBox : CompoundButton
    {
        public CheckBox(Context context) : base(context)
        {
        }
    }

    public class ProgressBar : View
    {
        public ProgressBar(Context context) : base(context)
        {
        }
    }

    public class ImageView : View
    {
        public ImageView(Context context) : base(context)
        {
        }

        public Drawable Drawable { get; private set; }

        public void SetImageDrawable(Drawable drawable) => Drawable = drawable;

        /// <summary>The stand-in draws nothing, so the scale type is not kept.</summary>
        public void SetScaleType(ScaleType scaleType)
        {
        }

        public sealed class ScaleType
        {
            public static readonly ScaleType FitXy = new ScaleType();
        }
    }
}

namespace AndroidX.Core.View
{
    public static class ViewCompat
    {
        public static void SetElevation(global::Android.Views.View view, float elevation) => view.Elevation = elevation;

        public static void OffsetTopAndBottom(global::Android.Views.View view, int offset) => view.OffsetTopAndBottom(offset);
    }
}

namespace AndroidX.SwipeRefreshLayout.Widget
{
    using Android.Views.Animations;

    /// <summary>The round view holding the spinner; it passes its own animation's start and end to one listener.</summary>
    public class CircleImageView : Android.Widget.ImageView
    {
        Animation.IAnimationListener listener;

        public CircleImageView(Context context) : base(context)
        {
        }

        public void SetAnimationListener(Animation.IAnimationListener listener) => this.listener = listener;

        protected override void OnAnimationStart()
        {
            base.OnAnimationStart();
            listener?.OnAnimationStart(Animation);
        }

        protected override void OnAnimationEnd()
        {
            base.OnAnimationEnd();
            listener?.OnAnimationEnd(Animation);
        }
    }

    /// <summary>The spinner with its arrow; the stand-in keeps its state and draws nothing.</summary>
    public class CircularProgressDrawable : Drawable
    {
        public CircularProgressDrawable(Context context)
        {
        }

        public int Style { get; private set; }
        public bool IsRunning { get; private set; }
        public bool ArrowEnabled { get; set; }
        public float ArrowScale { get; set; }
        public float ProgressRotation { get; set; }

        public void SetStyle(int size) => Style = size;

        public void Start() => IsRunning = true;

        public void Stop() => IsRunning = false;

        /// <summary>The stand-in draws nothing, so the trim is not kept.</summary>
        public void SetStartEndTrim(float start, float end)
        {
        }
    }
}
