/*
 * Implements a tri-state check box whose IsChecked value is true, false or null, each shown by
 * making exactly one of three frames visible: the tick image frame, the plain unchecked frame or
 * the null image frame. A tap runs TapGestureRecognizer_Tapped, which writes IsChecked. That write
 * reaches OnPropertyChanged, which sets frame visibility and the label colour, and the handler
 * then raises StateChanged. The constructor loads the two embedded SVG images. Changes to Text
 * rebuild the frames' automation IDs, and changes to TickColor rebuild the images' colour
 * replacement map.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Peldavik.Xamarin.UIControls.ContentViewBase;
using Peldavik.Xamarin.UIControls.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Peldavik.Xamarin.UIControls.PELDAVIKCheckBoxControl
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PELDAVIKCheckBoxPartialView : BaseControlContentView
    {
        /// <summary>
        /// Raised only from the tap handler, so programmatic changes to IsChecked never fire it;
        /// the sender argument is the Text string and the payload is the IsChecked value after the
        /// tap.
        /// </summary>
        public event EventHandler<bool?> StateChanged;
        /// <summary>
        /// Changing this rebuilds the ReplaceStringMap of both images in OnPropertyChanged.
        /// </summary>
        public static readonly BindableProperty TickColorProperty = BindableProperty.Create(nameof(TickColor), typeof(Color), typeof(PELDAVIKCheckBoxPartialView), Color.Black, BindingMode.OneWay);
        public Color TickColor
        {
            get { return (Color)GetValue(TickColorProperty); }
            set { SetValue(TickColorProperty, value); }
        }

        /// <summary>
        /// Applied to the label when IsChecked becomes true, but only if the test in
        /// OnPropertyChanged passes.
        /// </summary>
        public static readonly BindableProperty SelectedTextColorProperty = BindableProperty.Create(nameof(SelectedTextColor), typeof(Color), typeof(PELDAVIKCheckBoxPartialView), Color.Black, BindingMode.OneWay);
        public Color SelectedTextColor
        {
            get { return (Color)GetValue(SelectedTextColorProperty); }
            set { SetValue(SelectedTextColorProperty, value); }
        }

        public static readonly BindableProperty CheckBoxCornerRadiusProperty = BindableProperty.Create(nameof(CheckBoxCornerRadius), typeof(double), typeof(PELDAVIKCheckBoxPartialView), 0.0, BindingMode.OneWay);
        public double CheckBoxCornerRadius
        {
            get { return (double)GetValue(CheckBoxCornerRadiusProperty); }
            set { SetValue(CheckBoxCornerRadiusProperty, value); }
        }

        public static readonly BindableProperty CheckBoxColorProperty = BindableProperty.Create(nameof(CheckBoxColor), typeof(Color), typeof(PELDAVIKCheckBoxPartialView), Color.Black, BindingMode.OneWay);

        public Color CheckBoxColor
        {
            get { return (Color)GetValue(CheckBoxColorProperty); }
            set { SetValue(CheckBoxColorProperty, value); }
        }

        public static readonly BindableProperty CheckBoxBackgroundColorProperty = BindableProperty.Create(nameof(CheckBoxBackgroundColor), typeof(Color), typeof(PELDAVIKCheckBoxPartialView), Color.Black, BindingMode.OneWay);
        public Color CheckBoxBackgroundColor
        {
            get { return (Color)GetValue(CheckBoxBackgroundColorProperty); }
            set { SetValue(CheckBoxBackgroundColorProperty, value); }
        }

        public static readonly BindableProperty CheckBoxHeightProperty = BindableProperty.Create(nameof(CheckBoxHeight), typeof(double), typeof(PELDAVIKCheckBoxPartialView), 30d, BindingMode.OneWay);
        public double CheckBoxHeight
        {
            get { return (double)GetValue(CheckBoxHeightProperty); }
            set { SetValue(CheckBoxHeightProperty, value); }
        }

        public static readonly BindableProperty CheckBoxWidthProperty = BindableProperty.Create(nameof(CheckBoxWidth), typeof(double), typeof(PELDAVIKCheckBoxPartialView), 30d, BindingMode.OneWay);
        public double CheckBoxWidth
        {
            get { return (double)GetValue(CheckBoxWidthProperty); }
            set { SetValue(CheckBoxWidthProperty, value); }
        }

        /// <summary>
        /// Nullable so it can hold a third, null state, and TwoWay so values set by taps flow back
        /// to a bound source; defaults to false.
        /// </summary>
        public static readonly BindableProperty IsCheckedProperty = BindableProperty.Create(nameof(IsChecked), typeof(bool?), typeof(PELDAVIKCheckBoxPartialView), false, BindingMode.TwoWay);
        public bool? IsChecked
        {
            get { return (bool?)GetValue(IsCheckedProperty); }
            set { SetValue(IsCheckedProperty, value); }
        }

        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(PELDAVIKCheckBoxPartialView), string.Empty, BindingMode.OneWay);
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public static readonly BindableProperty TextHorizontalOptionsProperty = BindableProperty.Create(nameof(TextHorizontalOptions), typeof(LayoutOptions), typeof(PELDAVIKCheckBoxPartialView), LayoutOptions.Start, BindingMode.OneWay);
        public LayoutOptions TextHorizontalOptions
        {
            get { return (LayoutOptions)GetValue(TextHorizontalOptionsProperty); }
            set { SetValue(TextHorizontalOptionsProperty, value); }
        }

        public static readonly BindableProperty TextFontSizeProperty = BindableProperty.Create(nameof(TextFontSize), typeof(double), typeof(PELDAVIKCheckBoxPartialView), 20.0, BindingMode.OneWay);
        public double TextFontSize
        {
            get { return (double)GetValue(TextFontSizeProperty); }
            set { SetValue(TextFontSizeProperty, value); }
        }

        public static readonly BindableProperty TextFontAttributesProperty = BindableProperty.Create(nameof(TextFontAttributes), typeof(FontAttributes), typeof(PELDAVIKCheckBoxPartialView), FontAttributes.None, BindingMode.OneWay);
        public FontAttributes TextFontAttributes
        {
            get { return (FontAttributes)GetValue(TextFontAttributesProperty); }
            set { SetValue(TextFontAttributesProperty, value); }
        }

        public static readonly BindableProperty TextFontFamilyProperty = BindableProperty.Create(nameof(TextFontFamily), typeof(string), typeof(PELDAVIKCheckBoxPartialView), string.Empty, BindingMode.OneWay);
        public string TextFontFamily
        {
            get { return (string)GetValue(TextFontFamilyProperty); }
            set { SetValue(TextFontFamilyProperty, value); }
        }

        /// <summary>
        /// Reapplied to the label every time IsChecked becomes false, which undoes
        /// SelectedTextColor.
        /// </summary>
        public static readonly BindableProperty TextColorProperty = BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(PELDAVIKCheckBoxPartialView), Color.Black, BindingMode.OneWay);
        public Color TextColor
        {
            get { return (Color)GetValue(TextColorProperty); }
            set { SetValue(TextColorProperty, value); }
        }

        /// <summary>
        /// Cycles the state and notifies listeners: null goes to false, otherwise the value is
        /// inverted, so repeated taps give null, false, true, false, true; taps alone never lead
        /// back to null.
        /// </summary>
        void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            if (IsChecked == null)
            {
                IsChecked = false;
                checkedImageFrame.IsVisible = false;
                uncheckedFrame.IsVisible = true;
                nullImageFrame.IsVisible = false;
            }
            else
            {
                nullImageFrame.IsVisible = false;
                // Inside this branch IsChecked is non-null, so the value is negated, e.g. true
                // becomes false.
                IsChecked = IsChecked == null ? null as bool? : new bool?(!IsChecked.Value);
                // Only the unchecked frame is set here; the assignment above already ran
                // OnPropertyChanged, which sets all three frames for the new value.
                uncheckedFrame.IsVisible = IsChecked == true ? false : true;
            }
            // Invoked after IsChecked is written, so handlers read the new state.
            StateChanged?.Invoke(Text, IsChecked);
        }

        public PELDAVIKCheckBoxPartialView()
        {
            InitializeComponent();
            // An assembly full name contains spaces and commas, so it is URI-escaped before being
            // appended as the assembly query parameter.
            var assembly = Uri.EscapeUriString(typeof(PELDAVIKCheckBoxPartialView).Assembly.FullName);
            checkedImage.Source = "resource://Peldavik.Xamarin.UIControls.Images.tick.svg?assembly=" + assembly;
            nullImage.Source = "resource://Peldavik.Xamarin.UIControls.Images.delete.svg?assembly=" + assembly;
        }

        protected override void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            // The base call comes first so bindable-property notifications still happen before the
            // visual updates below.
            base.OnPropertyChanged(propertyName);

            if (propertyName == nameof(Text))
            {
                // The prefix plus Text with all whitespace removed, e.g. Text "Accept terms" gives
                // "ParentNullAcceptterms"; a null Text still yields the bare prefix, because
                // string concatenation treats null as empty.
                nullImageFrame.AutomationId = RemoveWhiteSpaces("ParentNull" + Text);
                checkedImageFrame.AutomationId = RemoveWhiteSpaces("ParentChecked" + Text);
                uncheckedFrame.AutomationId = RemoveWhiteSpaces("ParentUnchecked" + Text);
            }

            if (propertyName == nameof(IsChecked))
            {
                // Each branch shows exactly one frame and hides the other two.
                if (IsChecked == null)
                {
                    nullImageFrame.IsVisible = true;
                    uncheckedFrame.IsVisible = false;
                    checkedImageFrame.IsVisible = false;
                }
                else if (IsChecked == true)
                {
                    uncheckedFrame.IsVisible = false;
                    nullImageFrame.IsVisible = false;
                    checkedImageFrame.IsVisible = true;

                    // With both colours at their Black defaults the test passes and the label
                    // becomes Black. With TextColor Red and SelectedTextColor left Black it fails,
                    // so the label keeps its current colour.
                    if (TextColor == Color.Black || SelectedTextColor != Color.Black)
                    {
                        checkBoxLabel.TextColor = SelectedTextColor;
                    }
                }

                // A separate if rather than else-if; true and null never reach it, so it only
                // handles false.
                if (IsChecked == false)
                {
                    checkedImageFrame.IsVisible = false;
                    nullImageFrame.IsVisible = false;
                    uncheckedFrame.IsVisible = true;
                    checkBoxLabel.TextColor = TextColor;
                }
            }

            if (propertyName == nameof(TickColor))
            {
                // The same dictionary is shared by both images, mapping the literal string
                // "#FFFFFF" to the hex string of TickColor from ColorHelper.
                var colorKey = "#FFFFFF";
                var dict = new Dictionary<string, string>
                {
                    { colorKey, ColorHelper.GetHexString(TickColor) }
                };
                checkedImage.ReplaceStringMap = dict;
                nullImage.ReplaceStringMap = dict;
            }
        }

        string RemoveWhiteSpaces(string text)
        {
            // Keeps every character for which char.IsWhiteSpace is false, so tabs and line breaks
            // are removed as well as spaces.
            return new string(text.Where(s => !char.IsWhiteSpace(s)).ToArray());
        }
    }
}
