/*
 * Android renderer for CustomSwitch that replaces the switch track with a rounded shape filled and
 * outlined in the element's OnColor. The track is built when a new element is attached and rebuilt
 * whenever OnColor changes.
 */
using System;
using Android.Content;
using Android.Content.Res;
using Android.Graphics.Drawables;
using LorleVo.CustomRenderer;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(CustomSwitch), typeof(CustomswitchRenderer))]
namespace LorleVo.CustomRenderer
{
    public class CustomswitchRenderer : SwitchRenderer
    {
        GradientDrawable shape;

        public CustomswitchRenderer(Context context) : base(context)
        {
        }

        public StateListDrawable DrawTrack(Color color)
        {
            StateListDrawable drawable = new StateListDrawable();
            // An empty state set matches every state, so the same shape is drawn whether the
            // switch is on, off or pressed.
            int[] stateSet = { };
            drawable.AddState(stateSet, DrawShape(color.ToAndroid(), color));
            return drawable;
        }

        private Drawable DrawShape(Android.Graphics.Color color1, Color color2)
        {
            shape = new GradientDrawable();
            shape.SetColor((int)color1);
            shape.SetCornerRadius(40);
            shape.SetStroke(2, color1);
            shape.SetSize(100, 10);
            // The insets are left 15, top 15, right 0 and bottom 15, placed around the 100 by 10
            // shape; the sizes, corner radius and stroke width are all in pixels.
            var insetDrawable = new InsetDrawable(shape, 15, 15, 0, 15);
            return new LayerDrawable(new[] { insetDrawable });
        }


        protected override void OnElementChanged(ElementChangedEventArgs<Switch> e)
        {
            base.OnElementChanged(e);
            // Element is null when the renderer is being detached, and Control may not exist yet,
            // so the track is set only when both are present.
            var Element = e.NewElement as CustomSwitch;
            if (Control != null && Element != null)
            {
                Control.TrackDrawable = DrawTrack(Element.OnColor);
            }
        }

        protected override void OnElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            // The cast relies on the renderer being registered only for CustomSwitch by the
            // ExportRenderer attribute.
            CustomSwitch customSwitch = (CustomSwitch)Element;
            if (Control != null)
                if (e.PropertyName.Equals(nameof(CustomSwitch.OnColor)))
                {
                    //NOte: Without resetting TrackDrawable Value, switch color not changed for devices
                    //who is having lower Android version. 
                    Control.TrackDrawable = null;
                    Control.TrackDrawable = DrawTrack(customSwitch.OnColor);
                }
        }
    }
}
