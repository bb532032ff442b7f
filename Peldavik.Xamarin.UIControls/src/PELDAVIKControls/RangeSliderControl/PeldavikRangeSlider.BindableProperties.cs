/*
 * Declares the bindable properties of the range slider with their defaults: the value range, the
 * two selected values, interval count, thumb and bar sizes, colors, label font, and visibility
 * flags. Only the two selected values bind TwoWay, so changes the control makes to them flow back
 * to the bound source. The colors are explicitly OneWay and the rest use the default mode. No
 * validate or coerce callbacks are passed, so any value of the declared type is stored as given,
 * including a minimum selected value above the maximum.
 */
using Peldavik.Xamarin.UIControls.ContentViewBase;
using Peldavik.Xamarin.UIControls.Enums;
using Peldavik.Xamarin.UIControls.Enums.RangeSlider;
using Peldavik.Xamarin.UIControls.Helpers;
using System.Runtime.CompilerServices;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Peldavik.Xamarin.UIControls.PELDAVIKControls.RangeSliderControl
{
    public partial class PeldavikRangeSlider : BaseControlContentView
    {
        #region " Properties "

        /// <summary>
        /// Uses the same orientation enum as the Android renderer's DragDirection; it defaults to
        /// Horizontal.
        /// </summary>
        public static readonly BindableProperty ControlOrientationProperty = BindableProperty.Create("ControlOrientation", typeof(SliderOrientationType), typeof(PeldavikRangeSlider), SliderOrientationType.Horizontal);

        /// <summary>
        /// Registered with a string literal rather than nameof, so the literal must be kept equal
        /// to the property's name by hand if either is renamed.
        /// </summary>
        public static readonly BindableProperty ControlMinimumValueProperty = BindableProperty.Create("ControlMinimumValue", typeof(double), typeof(PeldavikRangeSlider), 0.0);

        public static readonly BindableProperty ControlMaximumValueProperty = BindableProperty.Create("ControlMaximumValue", typeof(double), typeof(PeldavikRangeSlider), 100.0);

        /// <summary>
        /// The selected defaults equal ControlMinimumValue and ControlMaximumValue, so the whole 0
        /// to 100 range starts selected.
        /// </summary>
        public static readonly BindableProperty ControlMinimumSelectedValueProperty = BindableProperty.Create(nameof(ControlMinimumSelectedValue), typeof(double), typeof(PeldavikRangeSlider), 0.0, BindingMode.TwoWay);

        public static readonly BindableProperty ControlMaximumSelectedValueProperty = BindableProperty.Create(nameof(ControlMaximumSelectedValue), typeof(double), typeof(PeldavikRangeSlider), 100.0, BindingMode.TwoWay);

        public static readonly BindableProperty ControlNumberOfIntervalsProperty = BindableProperty.Create("ControlNumberOfIntervals", typeof(int), typeof(PeldavikRangeSlider), 10);

        /// <summary>
        /// Thumb height and width are declared as int, while the bar sizes below are double, so
        /// values set from code must use the matching type.
        /// </summary>
        public static readonly BindableProperty ControlSliderHeightProperty = BindableProperty.Create("ControlSliderHeight", typeof(int), typeof(PeldavikRangeSlider), 24);

        public static readonly BindableProperty ControlSliderWidthProperty = BindableProperty.Create("ControlSliderWidth", typeof(int), typeof(PeldavikRangeSlider), 24);

        /// <summary>
        /// Both bar dimensions default to 4.0.
        /// </summary>
        public static readonly BindableProperty ControlPrimarySliderBarHeightProperty = BindableProperty.Create("ControlPrimarySliderBarHeight", typeof(double), typeof(PeldavikRangeSlider), 4.0);

        public static readonly BindableProperty ControlPrimarySliderBarWidthProperty = BindableProperty.Create("ControlPrimarySliderBarWidth", typeof(double), typeof(PeldavikRangeSlider), 4.0);

        /// <summary>
        /// Colors are declared OneWay, so the control never writes a color back to its source.
        /// </summary>
        public static readonly BindableProperty ControlSliderColorProperty = BindableProperty.Create(nameof(ControlSliderColor), typeof(Color), typeof(PeldavikRangeSlider), Color.White, BindingMode.OneWay);

        public static readonly BindableProperty ControlSliderBorderColorProperty = BindableProperty.Create(nameof(ControlSliderBorderColor), typeof(Color), typeof(PeldavikRangeSlider), Color.DeepSkyBlue, BindingMode.OneWay);

        public static readonly BindableProperty ControlLabelWidthProperty = BindableProperty.Create(nameof(ControlLabelWidth), typeof(double), typeof(PeldavikRangeSlider), 50.0);

        public static readonly BindableProperty ControlFontColorProperty = BindableProperty.Create(nameof(ControlFontColor), typeof(Color), typeof(PeldavikRangeSlider), Color.CadetBlue, BindingMode.OneWay);

        public static readonly BindableProperty ControlLabelBackgroundColorProperty = BindableProperty.Create(nameof(ControlLabelBackgroundColor), typeof(Color), typeof(PeldavikRangeSlider), Color.White, BindingMode.OneWay);

        public static readonly BindableProperty ControlSelectedSliderBarColorProperty = BindableProperty.Create(nameof(ControlSelectedSliderBarColor), typeof(Color), typeof(PeldavikRangeSlider), Color.DodgerBlue, BindingMode.OneWay);

        public static readonly BindableProperty ControlPrimarySliderBarColorProperty = BindableProperty.Create(nameof(ControlPrimarySliderBarColor), typeof(Color), typeof(PeldavikRangeSlider), Color.Silver, BindingMode.OneWay);

        public static readonly BindableProperty ControlFontSizeProperty = BindableProperty.Create(nameof(ControlFontSize), typeof(double), typeof(PeldavikRangeSlider), 12.0);

        public static readonly BindableProperty ControlFontAttributeProperty = BindableProperty.Create(nameof(ControlFontAttribute), typeof(FontAttributes), typeof(PeldavikRangeSlider), FontAttributes.Bold);

        /// <summary>
        /// A null default leaves the font family unset.
        /// </summary>
        public static readonly BindableProperty ControlFontFamilyProperty = BindableProperty.Create(nameof(ControlFontFamily), typeof(string), typeof(PeldavikRangeSlider), null);

        /// <summary>
        /// Both visibility flags default to false.
        /// </summary>
        public static readonly BindableProperty ControlIsSelectedValueAlwaysVisibleProperty = BindableProperty.Create("ControlIsSelectedValueAlwaysVisible", typeof(bool), typeof(PeldavikRangeSlider), false);

        public static readonly BindableProperty ControlIsSelectedRangeVisibleProperty = BindableProperty.Create(nameof(ControlIsSelectedRangeVisible), typeof(bool), typeof(PeldavikRangeSlider), false);
        #endregion
    }
}
