/*
 * Shows a number in an entry with decrement and increment icons that subtract or add StepValue
 * within MinimumValue and MaximumValue. The text lives in ControlEntryText. Each change of that
 * property runs InitializeStepButtons, which parses the text and, through
 * SetOpacitiesForStepButtons and SetIconOpacities, dims or brightens the icons and sets two
 * private enabled flags. The tap handlers read those flags unless AutoReverse is on, in which case
 * stepping past a bound wraps to the other bound. ButtonsAlignment chooses which two of the four
 * icons are visible, typed text can be rounded to MaximumDecimalDigits, and focus changes are
 * forwarded to the base class's commands.
 */
using System;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Linq;
using Peldavik.Xamarin.UIControls.Enums.NumericStepper;
using static Peldavik.Xamarin.UIControls.Enums.NumericStepper.StepButtonsAlignment;


namespace Peldavik.Xamarin.UIControls.EntryControls
{
    public partial class PeldavikNumericStepper : EntryContentViewBase
    {
        /// <summary>
        /// Read only in StepperEntry_TextChanged; when true, each edit of the entry is rounded to
        /// MaximumDecimalDigits there.
        /// </summary>
        public static readonly BindableProperty RoundToMaximumDecimalsProperty =
            BindableProperty.Create(nameof(RoundToMaximumDecimals),
                                    typeof(bool),
                                    typeof(PeldavikNumericStepper),
                                    false,
                                    BindingMode.TwoWay);

        /// <summary>
        /// Whole amount added or subtracted per tap; decimals already in the value are kept, so 2.5
        /// stepped up by 1 gives 3.5.
        /// </summary>
        public static readonly BindableProperty StepValueProperty =
            BindableProperty.Create(nameof(StepValue), typeof(int), typeof(PeldavikNumericStepper), 1,
                                    BindingMode.TwoWay);

        public static readonly BindableProperty IconLayoutPaddingProperty =
            BindableProperty.Create(nameof(IconLayoutPadding), typeof(Thickness), typeof(PeldavikNumericStepper),
                                    new Thickness(10, 0, 10, 0), BindingMode.TwoWay);

        /// <summary>
        /// When true, a tap that would pass a bound jumps to the opposite bound and ignores the
        /// enabled flags; when false, a tap that would pass the bound changes nothing.
        /// </summary>
        public static readonly BindableProperty AutoReverseProperty =
            BindableProperty.Create(nameof(AutoReverse), typeof(bool), typeof(PeldavikNumericStepper), false,
                                    BindingMode.TwoWay);

        /// <summary>
        /// Passed to Math.Round, which throws ArgumentOutOfRangeException outside 0 to 15; a change
        /// also re-rounds the current text in OnPropertyChanged.
        /// </summary>
        public static readonly BindableProperty MaximumDecimalDigitsProperty =
            BindableProperty.Create(nameof(MaximumDecimalDigits), typeof(int), typeof(PeldavikNumericStepper), 2,
                                    BindingMode.TwoWay);

        public static readonly BindableProperty EntryWidthProperty =
            BindableProperty.Create(nameof(EntryWidth),
                                    typeof(double),
                                    typeof(PeldavikNumericStepper),
                                    100.0,
                                    BindingMode.TwoWay);

        public static readonly BindableProperty IconHeightProperty =
            BindableProperty.Create(nameof(IconHeight),
                                    typeof(double),
                                    typeof(PeldavikNumericStepper),
                                    15.0,
                                    BindingMode.TwoWay);

        public static readonly BindableProperty IconWidthProperty =
            BindableProperty.Create(nameof(IconWidth),
                                    typeof(double),
                                    typeof(PeldavikNumericStepper),
                                    15.0,
                                    BindingMode.TwoWay);

        public static readonly BindableProperty IconBackgroundColorProperty =
            BindableProperty.Create(nameof(IconBackgroundColor),
                                    typeof(Color),
                                    typeof(PeldavikNumericStepper),
                                    Color.White,
                                    BindingMode.TwoWay);

        public static readonly BindableProperty BorderThicknessProperty =
            BindableProperty.Create(nameof(BorderThickness),
                                    typeof(Thickness),
                                    typeof(PeldavikNumericStepper),
                                    new Thickness(0, 0, 0, 1),
                                    BindingMode.TwoWay);

        public static readonly BindableProperty ButtonsAlignmentProperty =
            BindableProperty.Create(nameof(ButtonsAlignment),
                                    typeof(StepButtonsAlignment),
                                    typeof(PeldavikNumericStepper),
                                    Both,
                                    BindingMode.TwoWay,
                                    propertyChanged: (bindable, value, newValue) =>
                                    {
                                        // This callback is the only caller of
                                        // InitializeNumericStepper, so the icon layout, the
                                        // minimum/maximum check and the copy into the entry run
                                        // only when ButtonsAlignment changes to a different value.
                                        var via = (PeldavikNumericStepper)bindable;
                                        via.InitializeNumericStepper();
                                    });

        /// <summary>
        /// Bounds are compared inclusively by the icon logic and the tap handlers; typed text
        /// outside them is not clamped, so 150 with a maximum of 100 only dims the increment icon.
        /// </summary>
        public static readonly BindableProperty MaximumValueProperty =
            BindableProperty.Create(nameof(MaximumValue),
                                    typeof(double),
                                    typeof(PeldavikNumericStepper),
                                    100.0,
                                    BindingMode.TwoWay);

        public static readonly BindableProperty MinimumValueProperty =
            BindableProperty.Create(nameof(MinimumValue),
                                    typeof(double),
                                    typeof(PeldavikNumericStepper),
                                    0.0,
                                    BindingMode.TwoWay);

        public static readonly BindableProperty DecrementIconProperty =
            BindableProperty.Create(nameof(DecrementIcon),
                                    typeof(string),
                                    typeof(PeldavikNumericStepper),
                                    $"resource://Peldavik.Xamarin.UIControls.Images.substract.svg?assembly={Uri.EscapeUriString(typeof(PeldavikNumericStepper).Assembly.FullName)}",
                                    BindingMode.TwoWay);

        public static readonly BindableProperty IncrementIconProperty =
            BindableProperty.Create(nameof(IncrementIcon),
                                    typeof(string),
                                    typeof(PeldavikNumericStepper),
                                    $"resource://Peldavik.Xamarin.UIControls.Images.add.svg?assembly={Uri.EscapeUriString(typeof(PeldavikNumericStepper).Assembly.FullName)}",
                                    BindingMode.TwoWay);

        public static readonly BindableProperty IsEditableProperty =
            BindableProperty.Create(nameof(IsEditable),
                                    typeof(bool),
                                    typeof(PeldavikNumericStepper),
                                    true,
                                    BindingMode.TwoWay);

        public static readonly BindableProperty StepperImageFillColorProperty =
            BindableProperty.Create(nameof(StepperImageFillColor),
                                    typeof(Color),
                                    typeof(PeldavikNumericStepper),
                                    Color.Black);

        /// <summary>
        /// Written only by SetIconOpacities and read by the tap handlers when AutoReverse is off;
        /// both stay false until the text has been parsed as a number strictly between the bounds,
        /// or as one at a bound for the flag on the open side.
        /// </summary>
        private bool _isDecrementEnabled;
        private bool _isIncrementEnabled;

        public bool RoundToMaximumDecimals
        {
            get => (bool)GetValue(RoundToMaximumDecimalsProperty);
            set => SetValue(RoundToMaximumDecimalsProperty, value);
        }

        public int StepValue
        {
            get => (int)GetValue(StepValueProperty);
            set => SetValue(StepValueProperty, value);
        }

        public Thickness IconLayoutPadding
        {
            get => (Thickness)GetValue(IconLayoutPaddingProperty);
            set => SetValue(IconLayoutPaddingProperty, value);
        }

        public bool AutoReverse
        {
            get => (bool)GetValue(AutoReverseProperty);
            set => SetValue(AutoReverseProperty, value);
        }

        public int MaximumDecimalDigits
        {
            get => (int)GetValue(MaximumDecimalDigitsProperty);
            set => SetValue(MaximumDecimalDigitsProperty, value);
        }

        public double EntryWidth
        {
            get => (double)GetValue(EntryWidthProperty);
            set => SetValue(EntryWidthProperty, value);
        }

        public double IconHeight
        {
            get => (double)GetValue(IconHeightProperty);
            set => SetValue(IconHeightProperty, value);
        }

        public double IconWidth
        {
            get => (double)GetValue(IconWidthProperty);
            set => SetValue(IconWidthProperty, value);
        }

        public Color IconBackgroundColor
        {
            get => (Color)GetValue(IconBackgroundColorProperty);
            set => SetValue(IconBackgroundColorProperty, value);
        }

        public Thickness BorderThickness
        {
            get => (Thickness)GetValue(BorderThicknessProperty);
            set => SetValue(BorderThicknessProperty, value);
        }

        public StepButtonsAlignment ButtonsAlignment
        {
            get => (StepButtonsAlignment)GetValue(ButtonsAlignmentProperty);
            set => SetValue(ButtonsAlignmentProperty, value);
        }

        public double MaximumValue
        {
            get => (double)GetValue(MaximumValueProperty);
            set => SetValue(MaximumValueProperty, value);
        }

        public double MinimumValue
        {
            get => (double)GetValue(MinimumValueProperty);
            set => SetValue(MinimumValueProperty, value);
        }

        public string DecrementIcon
        {
            get => (string)GetValue(DecrementIconProperty);
            set => SetValue(DecrementIconProperty, value);
        }

        public string IncrementIcon
        {
            get => (string)GetValue(IncrementIconProperty);
            set => SetValue(IncrementIconProperty, value);
        }

        public bool IsEditable
        {
            get => (bool)GetValue(IsEditableProperty);
            set => SetValue(IsEditableProperty, value);
        }

        public Color StepperImageFillColor
        {
            get => (Color)GetValue(StepperImageFillColorProperty);
            set => SetValue(StepperImageFillColorProperty, value);
        }
        
        /// <summary>
        /// Only InitializeStepButtons runs here, so the icons start dimmed while the text is empty;
        /// the alignment and the minimum/maximum check wait for a ButtonsAlignment change.
        /// </summary>
        public PeldavikNumericStepper()
        {
            InitializeComponent();

            InitializeStepButtons();

            this.HeightRequest = 40;
        }

        private void InitializeNumericStepper()
        {
            SetButtonAlignment(this.ButtonsAlignment);

            // The check runs after SetButtonAlignment, so the visibility has already changed when
            // it throws; equal bounds, such as 5 and 5, are rejected too.
            if (this.MinimumValue >= this.MaximumValue)
            {
                throw new ArgumentOutOfRangeException("Stepper's minimum value greater than maximum");
            }

            // Pushes the bound text into the entry before the icon state is recomputed from that
            // same text.
            stepperEntry.Text = ControlEntryText?.ToString();
            InitializeStepButtons();
        }

        /// <summary>
        /// Switches typing in the entry on or off; the step icons are not affected.
        /// </summary>
        private void HandleStepperEdit(bool isEditable)
        {
            this.stepperEntry.IsEnabled = isEditable;
        }

        /// <summary>
        /// Each matched case shows exactly one decrement icon and one increment icon; an enum value
        /// with no case leaves the visibility as it was.
        /// </summary>
        private void SetButtonAlignment(StepButtonsAlignment buttonAlignment)
        {
            switch (buttonAlignment)
            {
                case Both:
                    SetIconVisibilities(decrementSpin1: true,
                                        decrementSpin2: false,
                                        incrementSpin1: false,
                                        incrementSpin2: true);
                    break;
                case Right:
                    SetIconVisibilities(decrementSpin1: false,
                                        decrementSpin2: true,
                                        incrementSpin1: false,
                                        incrementSpin2: true);
                    break;
                case StepButtonsAlignment.Left:
                    SetIconVisibilities(decrementSpin1: true,
                                        decrementSpin2: false,
                                        incrementSpin1: true,
                                        incrementSpin2: false);
                    break;
            }
        }

        private void SetIconVisibilities(bool decrementSpin1, bool decrementSpin2,
                                         bool incrementSpin1, bool incrementSpin2)
        {
            this.decrementSpin1.IsVisible = decrementSpin1;
            this.decrementSpin2.IsVisible = decrementSpin2;
            this.incrementSpin1.IsVisible = incrementSpin1;
            this.incrementSpin2.IsVisible = incrementSpin2;
        }

        /// <summary>
        /// Turns the current text into an icon state: text that is empty, a lone symbol or not a
        /// number dims all icons and disables both steps; otherwise the parsed value decides.
        /// </summary>
        private void InitializeStepButtons()
        {
            var isSpecialChar = false;
            char[] buffer = ControlEntryText?.ToCharArray();
            if (buffer != null)
            {
                // A single character that is neither a letter nor a digit, such as "-" or ".",
                // counts as unfinished input; "7" passes this check and is parsed.
                isSpecialChar = buffer.Length == 1 && buffer.Any(ch => !Char.IsLetterOrDigit(ch));
            }

            if (string.IsNullOrEmpty(ControlEntryText)
                || isSpecialChar || !double.TryParse(ControlEntryText, out var value))
            {
                SetOpacitiesForStepButtons(null);
                return;
            }

            SetOpacitiesForStepButtons(value);
        }

        private void SetOpacitiesForStepButtons(double? value)
        {
            // No return follows, but every comparison below is false for a null double?, so after
            // dimming no other branch runs.
            if (!value.HasValue)
            {
                SetIconOpacities(0.4, 0.4, 0.4, 0.4, false, false);
            }
            // With minimum 0 and maximum 10: 5 enables both steps, 0 or -3 dims and disables
            // decrement, and 10 or 12 dims and disables increment.
            if (this.MinimumValue < value
                && value < this.MaximumValue)
            {
                SetIconOpacities(1.0, 1.0, 1.0, 1.0, true, true);
                return;
            }

            if (value == this.MinimumValue
                || value < this.MinimumValue)
            {
                SetIconOpacities(0.4, 0.4, 1.0, 1.0, false, true);
                return;
            }

            if (value == this.MaximumValue
                || value > this.MaximumValue)
            {
                SetIconOpacities(1.0, 1.0, 0.4, 0.4, true, false);
            }
        }

        /// <summary>
        /// Every icon is checked for null before its opacity is set, so a missing element is
        /// skipped; the two enabled flags are written in every case.
        /// </summary>
        private void SetIconOpacities(double decrementSpin1, double decrementSpin2,
                                      double incrementSpin1, double incrementSpin2,
                                      bool decrementEnabled, bool incrementEnabled)
        {
            if (this.decrementSpin1 != null)
            {
                this.decrementSpin1.Opacity = decrementSpin1;
            }

            if (this.decrementSpin2 != null)
            {
                this.decrementSpin2.Opacity = decrementSpin2;
            }

            if (this.incrementSpin1 != null)
            {
                this.incrementSpin1.Opacity = incrementSpin1;
            }

            if (this.incrementSpin2 != null)
            {
                this.incrementSpin2.Opacity = incrementSpin2;
            }

            _isIncrementEnabled = incrementEnabled;
            _isDecrementEnabled = decrementEnabled;
        }

        /// <summary>
        /// Parses the text, steps it up by StepValue, and recomputes the icons on the non-wrapping
        /// path; the entry itself is updated only on that path.
        /// </summary>
        private void OnIncrementTapped(object sender, EventArgs args)
        {
            if (ControlEntryText is null)
            {
                return;
            }
           
            try
            {
                var currentValue = Convert.ToDouble(ControlEntryText);

                // A step that would pass the bound wraps to the other one. With min 0, max 100
                // and step 1, an increment from 100 gives 0; with max 5 and step 2, one from 4 does.
                if (AutoReverse)
                {
                    //Increment/decrement from max to min and min to max 
                    if (currentValue + StepValue > MaximumValue)
                    {
                        ControlEntryText = MinimumValue.ToString();
                    }
                    else
                    {
                        ControlEntryText = (currentValue + StepValue).ToString();
                    }
                }
                // This path obeys _isIncrementEnabled, so a value already at or above the maximum
                // cannot move.
                if (!AutoReverse)
                {
                    if (!_isIncrementEnabled)
                    {
                        return;
                    }
                    var newVal = currentValue + StepValue;
                    // No clamping: with maximum 100, step 3 and value 99, 102 is over the bound,
                    // so the value stays 99 even though increment is enabled.
                    if (newVal <= this.MaximumValue)
                    {
                        ControlEntryText = newVal.ToString();
                        stepperEntry.Text = ControlEntryText.ToString();
                    }

                    // Runs even when the value did not change, so the icons always match the
                    // current text after a tap.
                    InitializeStepButtons();
                }
            }
            catch
            {
               // Any parse failure clears the text instead of letting the exception escape the
               // tap.
               ControlEntryText = "";
            }
        }

        /// <summary>
        /// Mirror of OnIncrementTapped: with AutoReverse, minimum 0, maximum 100 and step 1, a
        /// decrement from 0 gives 100.
        /// </summary>
        private void OnDecrementTapped(object sender, EventArgs args)
        {
            if (ControlEntryText is null)
            {
                return;
            }

            try
            {
                var currentValue = Convert.ToDouble(ControlEntryText);
                if (AutoReverse)
                {
                    //Increment/decrement from max to min and min to max 
                    if (currentValue - StepValue < MinimumValue)
                    {
                        ControlEntryText = MaximumValue.ToString();
                    }
                    else
                    {
                        ControlEntryText = (currentValue - StepValue).ToString();
                    }
                }

                if (!AutoReverse)
                {
                   
                    if (!_isDecrementEnabled)
                    {
                        return;
                    }
                    var newVal = currentValue - StepValue;

                    // With minimum 0, step 5 and value 3, -2 is below the bound, so the value
                    // stays 3.
                    if (newVal >= this.MinimumValue)
                    {
                        ControlEntryText = newVal.ToString();
                        stepperEntry.Text = ControlEntryText.ToString();

                    }

                    InitializeStepButtons();
                }
            }
            catch {
                ControlEntryText = "";
            }
        }
        
        /// <summary>
        /// Reacts after the base has handled the change: it re-rounds the text for a new digit
        /// limit, refreshes the icons and notifies the command on a text change, and moves focus to
        /// the entry when requested.
        /// </summary>
        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            if (propertyName == nameof(MaximumDecimalDigits)
                && !string.IsNullOrEmpty(ControlEntryText))
            {                
                // Math.Round rounds midpoints to the even neighbour, so with 0 digits "2.5"
                // becomes "2" and "3.5" becomes "4".
                ControlEntryText = Math.Round(Convert.ToDouble(ControlEntryText), MaximumDecimalDigits).ToString();
            }

            if (propertyName == nameof(ControlEntryText))
            {
                InitializeStepButtons();
                // The command gets the new text after the icons have been updated for it.
                ControlEntryTextChangedCommand?.Execute(ControlEntryText);
            }

            if(propertyName == nameof(ControlIsFocused))
            {
                if (ControlIsFocused)
                {
                    // The focus call is queued on the main thread, so it runs after the current
                    // property change has finished.
                    Device.BeginInvokeOnMainThread(() => {
                        stepperEntry.Focus();
                    });
                }
            }
        }        
        
        /// <summary>
        /// Both focus handlers pass the entry that raised the event as the command parameter.
        /// </summary>
        private void StepperEntry_Focused(object sender, FocusEventArgs e)
        {
            ControlEntryFocusedCommand?.Execute(sender);
        }

        private void StepperEntry_Unfocused(object sender, FocusEventArgs e)
        {
            ControlEntryUnfocusedCommand?.Execute(sender);
        }

        private void StepperEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            // A rounded result is written back only while it still has a decimal point. "1.50"
            // becomes "1.5", but "2.999" with 2 digits rounds to 3 and is not written back. Text that
            // is not a number yet, such as "." or "-.", is left as it is.
            if (RoundToMaximumDecimals)
            {
                // The parsed value comes from the entry's own text, while the decimal-point check
                // below reads ControlEntryText.
                var entryValue = (sender as Peldavik.Xamarin.UIControls.BaseControls.PELDAVIKEntry).Text;
                if (!string.IsNullOrEmpty(entryValue) && ControlEntryText.Contains(".")
                    && double.TryParse(entryValue, out var value))
                {
                    var roundedValue = Math.Round(value, MaximumDecimalDigits);

                    // A rounded result without a decimal point is not written back, so the text
                    // the user typed is kept.
                    if (roundedValue.ToString().Contains("."))
                    {
                        ControlEntryText = roundedValue.ToString();
                    }
                }                
            }
        }
    }
}
