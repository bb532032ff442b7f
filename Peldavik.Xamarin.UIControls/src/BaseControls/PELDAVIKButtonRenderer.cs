/*
 * Android renderer for PELDAVIKButton, registered through the assembly ExportRenderer attribute.
 * When a new element attaches, OnElementChanged reads its IsRaised and UnderlineBorder flags and
 * calls UpdateElevation, UpdateUnderlineBorder or both. Those two methods change the native look
 * directly: one lifts the view with elevation, and the other replaces the background with a
 * colored layer and adds bottom padding. initMyView and the two setters store shape settings in
 * fields.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using Peldavik.Xamarin.UIControls.BaseControls;
using Peldavik.Xamarin.UIControls.Enums;
using Peldavik.Xamarin.UIControls.Helpers;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(PELDAVIKButton), typeof(PELDAVIKButtonRenderer))]

namespace Peldavik.Xamarin.UIControls.BaseControls
{
    public class PELDAVIKButtonRenderer : ButtonRenderer
    {
        /// <summary>
        /// Fill and stroke shapes built by initMyView; they stay null until it is called.
        /// </summary>
        ShapeHelperForAndroid ButtonShape;
        ShapeHelperForAndroid ButtonBorder;
        float ratioRadius;

        public static void Initialize() { }

        int numberOfPoint = 3;
        public PELDAVIKButtonRenderer(Context context) : base(context)
        {
            // Clears the will-not-draw flag so that Android calls OnDraw for this view.
            this.SetWillNotDraw(false);
        }

        public void initMyView(global::Xamarin.Forms.Color borderColor, global::Xamarin.Forms.Color backgroundColor, double borderWidth)
        {
            // Converts borderWidth from density-independent pixels to device pixels; for example,
            // 2 dp at density 3 becomes 6 px.
            float nativeIntBorderSize = TypedValue.ApplyDimension(ComplexUnitType.Dip, (float)borderWidth, Context.Resources.DisplayMetrics);
            // The fill shape gets a stroke width of 0; only the border shape gets the converted
            // width.
            ButtonShape = new ShapeHelperForAndroid(Paint.Style.Fill, backgroundColor.ToAndroid(), (float)0);
            ButtonBorder = new ShapeHelperForAndroid(Paint.Style.Stroke, borderColor.ToAndroid(), (float)nativeIntBorderSize);
        }
        protected override void OnElementChanged(ElementChangedEventArgs<global::Xamarin.Forms.Button> e)
        {
            base.OnElementChanged(e);

            // Requires a PELDAVIKButton; raise and underline are applied only when an element
            // attaches.
            PELDAVIKButton customButton = (PELDAVIKButton)e.NewElement;
            // NewElement is null when the renderer is detached from an element, and there is
            // nothing to restyle then.
            if (customButton == null)
                return;

            if (customButton.IsRaised)
                UpdateElevation();

            if (customButton.UnderlineBorder)
                UpdateUnderlineBorder(customButton);

        }

        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);
            var customButton = (PELDAVIKButton)Element;

        }

        public void setShapeRadiusRatio(float ratio)
        {
            ratioRadius = ratio;
        }

        public void setNumberOfPoint(int pt)
        {
            numberOfPoint = pt;
        }

        void UpdateUnderlineBorder(PELDAVIKButton customButton)
        {
            try
            {
                // A single layer filled with the border color; the insets below keep it to the
                // lower part of the view and away from the sides.
                ColorDrawable borderColor = new ColorDrawable(customButton.BorderColor.ToAndroid());
                LayerDrawable layerDrawable = new LayerDrawable(new Android.Graphics.Drawables.Drawable[] { borderColor });
                if (customButton.ButtonShape == ButtonShapeEnum.Stadium)
                {
                    // The side inset works out to CornerRadius * HeightRequest / CornerRadius,
                    // which equals HeightRequest; for example, height 40 and radius 20 give a
                    // ratio of 2 and an inset of 40.
                    var ratio = customButton.HeightRequest / customButton.CornerRadius;
                    // HeightRequest is cast to int before halving, so integer division applies: 45
                    // gives a top inset of 22.
                    layerDrawable.SetLayerInset(0, (int)(customButton.CornerRadius * ratio), (int)(int)customButton.HeightRequest / 2,
                   (int)(customButton.CornerRadius * ratio), 0);
                }
                else
                {
                    // Integer math: a CornerRadius of 11 gives 11 + 5 = 16 on each side.
                    layerDrawable.SetLayerInset(0, customButton.CornerRadius + (customButton.CornerRadius / 2), (int)customButton.HeightRequest / 2,
                    customButton.CornerRadius + (customButton.CornerRadius / 2), 0);
                }
                this.SetBackground(layerDrawable);
                // SetPadding takes raw pixels, so the 10 is not scaled by screen density.
                SetPadding(0, 0, 0, 10);
            }
            catch (Exception ex)
            {
                // Failures are written to the console and not rethrown, so attaching the element
                // continues.
                System.Console.WriteLine(ex.Message);
            }
        }

        void UpdateElevation()
        {
            PELDAVIKButton customButton = (PELDAVIKButton)Element;
            // An empty StateListAnimator removes the default press animation, which would
            // otherwise animate over the elevation set below.
            Control.StateListAnimator = new Android.Animation.StateListAnimator();
            // The elevation of 10 is in pixels and is set on both the renderer and its native
            // control.
            AndroidX.Core.View.ViewCompat.SetElevation(this, 10);
            AndroidX.Core.View.ViewCompat.SetElevation(Control, 10);
        }
    }
}
