/*
 * Builds a bindable checkbox view that combines a checkbox control, a label component and a
 * mandatory asterisk label. Property changes go through the OnPropertyChanged override: IsChecked,
 * IsReadOnly and Color recolor the checkbox, IsMandatory shows or hides the asterisk, and
 * AutomationId is passed down to the child controls. Text changes on the component and
 * FormattedText changes on the inner label both compare the text length to a character budget
 * based on device idiom and orientation. That comparison decides whether the checkbox and label
 * align to the top or the center.
 */
using System;
using System.Linq;
using System.Windows.Input;
using LorleVo.Enums;
using LorleVo.Services.ByServices;
using LorleVo.Theme;
using LorleVo.Utils;
using Xamarin.Forms;
using DisplayOrientation = Xamarin.Essentials.DisplayOrientation;
using TextType = LorleVo.Enums.TextType;

namespace LorleVo.Components
{
    public partial class CheckboxComponent : BaseView
    {
        /// <summary>
        /// Two-way, so a toggle made by the user is written back to the bound source; each change
        /// also recolors the checkbox through OnPropertyChanged.
        /// </summary>
        public static readonly BindableProperty IsCheckedProperty =
            BindableProperty.Create("IsChecked", typeof(bool), typeof(CheckboxComponent), false,
                BindingMode.TwoWay);

        public static readonly BindableProperty TextProperty =
            BindableProperty.Create("Text", typeof(string), typeof(CheckboxComponent), string.Empty);

        /// <summary>
        /// The default is read from the theme table when the type's static fields are initialized,
        /// not per instance.
        /// </summary>
        public static readonly BindableProperty TextColorProperty = BindableProperty.Create(nameof(TextColor),
            typeof(Color), typeof(CheckboxComponent), Color.FromHex(BaseControl.BaseTheme[ThemeColorName.BackgroundColorBrightness]),
            BindingMode.OneWay);

        public static readonly BindableProperty ColorProperty = BindableProperty.Create(nameof(Color),
            typeof(Color), typeof(CheckboxComponent), Color.FromHex(BaseControl.BaseTheme[ThemeColorName.AccentColor]),
            BindingMode.OneWay);

        public static readonly BindableProperty TextTypeProperty = BindableProperty.Create(nameof(TextType),
            typeof(TextType), typeof(CheckboxComponent), TextType.Text, BindingMode.OneWay);

        public static readonly BindableProperty CheckedCommandProperty = BindableProperty.Create(nameof(CheckedCommand),
            typeof(ICommand), typeof(CheckboxComponent), null, BindingMode.OneWay);

        public static readonly BindableProperty IsReadOnlyProperty = BindableProperty.Create(nameof(IsReadOnly),
            typeof(bool), typeof(CheckboxComponent), false, BindingMode.OneWay);

        public static readonly BindableProperty TextPositionProperty = BindableProperty.Create(nameof(TextPosition),
            typeof(LabelPosition), typeof(CheckboxComponent), LabelPosition.Trailing,
            BindingMode.OneWay);

        /// <summary>
        /// Registered under the name HorizontalOptions with OneWayToSource mode, so a binding
        /// pushes this value out to its source instead of reading from it; the default is Start.
        /// </summary>
        public static readonly BindableProperty HorizontalOptionsPorperty = BindableProperty.Create(
            nameof(HorizontalOptions),
            typeof(LayoutOptions), typeof(CheckboxComponent), LayoutOptions.Start, BindingMode.OneWayToSource);

        public static readonly BindableProperty IsMandatoryProperty = BindableProperty.Create(
            nameof(IsMandatory),
            typeof(bool), typeof(CheckboxComponent), false, BindingMode.TwoWay);

        public static readonly BindableProperty FontSizeProperty = BindableProperty.Create(
            nameof(FontSize),
            typeof(double), typeof(CheckboxComponent), 14.00, BindingMode.OneWay);

        public Action ValidateForm { get; set; }

        public CheckboxComponent()
        {
            InitializeComponent();
            // Applies the colors for the default property values, because OnPropertyChanged only
            // reacts to later changes; it needs the named children that InitializeComponent
            // creates.
            UpdateCheckboxColors();
            // FormattedText set directly on the inner label does not pass through this component's
            // Text property, so the label's own change events are watched for it.
            labelComponent.FindByName<Label>("CentralLabel").PropertyChanged += Label_PropertyChanged;
            this.PropertyChanged += CheckboxComponent_PropertyChanged;
        }

        /// <summary>
        /// Read-only takes priority: the checkbox is disabled and uses the theme's disabled color
        /// whatever IsChecked is. Otherwise a checked box uses Color and an unchecked one uses the
        /// theme's hint color.
        /// </summary>
        private void UpdateCheckboxColors()
        {
            if (IsReadOnly)
            {
                checkbox.IsEnabled = false;
                checkbox.Color = Color.FromHex(BaseControl.BaseTheme[ThemeColorName.DisabledColor]);
            }
            else
            {
                checkbox.IsEnabled = true;
                checkbox.Color = IsChecked ? Color : Color.FromHex(BaseControl.BaseTheme[ThemeColorName.HintColor]);
            }
        }

        private void Label_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals("FormattedText"))
            {
                OnFormattedTextChanged(sender as Label);
            }
        }

        /// <summary>
        /// Text is handled through the PropertyChanged event rather than the override; the event is
        /// raised from inside base.OnPropertyChanged.
        /// </summary>
        private void CheckboxComponent_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals("Text"))
            {
                OnTextChanged();
            }
        }

        protected override void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName]
            string propertyName = null)
        {
            // Runs the base first, which raises PropertyChanged, so subscribers such as the Text
            // handler run before the branches below.
            base.OnPropertyChanged(propertyName);
            if (propertyName == "IsMandatory")
            {
                SetMandatory();
            }
            else if (propertyName.Equals("IsChecked") || propertyName.Equals("IsReadOnly") ||
                     propertyName.Equals("Color"))
            {
                UpdateCheckboxColors();
            }
            else if (propertyName.Equals("AutomationId"))
            {
                SetAutomationIds();
            }
        }

        /// <summary>
        /// Does nothing for a blank AutomationId. Otherwise each child gets an ID built from this
        /// component's ID, the "cb" type identifier and a role suffix.
        /// </summary>
        private void SetAutomationIds()
        {
            if (!string.IsNullOrWhiteSpace(this.AutomationId))
            {
                string uiTypeIdentifier = "cb";
                labelComponent.SetAutomationId(uiTypeIdentifier, AutomationId);
                checkbox.AutomationId = this.AutomationId.ToAutomationID(uiTypeIdentifier, "checkbox");
                MandatoryLabel.AutomationId = this.AutomationId.ToAutomationID(uiTypeIdentifier, "mandatory_asterisk_text");
            }
        }

        private void SetMandatory()
        {
            // The error color is set again on every IsMandatory change, whether the asterisk
            // becomes visible or hidden.
            MandatoryLabel.TextColor = Color.FromHex(BaseControl.BaseTheme[ThemeColorName.ErrorColor]);
            MandatoryLabel.IsVisible = IsMandatory;
        }

        /// <summary>
        /// Example: on a phone in portrait the budget is 75. Spans totaling 80 characters align to
        /// the top, and spans totaling 60 align to the center. A null FormattedText leaves the
        /// layout unchanged.
        /// </summary>
        private void OnFormattedTextChanged(Label sender)
        {
            int numberOfCharactersInaLine = CalculateApproximateNumberofCharactersInaLine();
            if (sender.FormattedText != null )
            {
                if (CalculateTextLengthOfFormattedString(sender.FormattedText) > numberOfCharactersInaLine)
                {
                    AlignCheckboxVerticallyStart();
                }
                else
                {
                    AlignCheckBoxVerticallyCenter();
                }
            }
        }

        /// <summary>
        /// A null Text counts as length 0. This path only switches to top alignment. A text within
        /// the budget keeps whatever alignment is already in place.
        /// </summary>
        private void OnTextChanged()
        {
            int numberOfCharactersInaLine = CalculateApproximateNumberofCharactersInaLine();
            if ((this.Text?.Length ?? 0) > numberOfCharactersInaLine)
            {
                AlignCheckboxVerticallyStart();
            }
        }

        /// <summary>
        /// Resets the label margin to zero, which undoes the Android offset set by the
        /// top-alignment method.
        /// </summary>
        private void AlignCheckBoxVerticallyCenter()
        {
            checkbox.VerticalOptions = LayoutOptions.Center;
            labelComponent.VerticalOptions = LayoutOptions.Center;
            labelComponent.VerticalTextAlignment = Xamarin.Forms.TextAlignment.Center;
            labelComponent.Margin = new Thickness(0, 0, 0, 0);
        }

        /// <summary>
        /// Moves the label up by 4 units on Android only. On other platforms the label keeps its
        /// current margin.
        /// </summary>
        private void AlignCheckboxVerticallyStart()
        {
            checkbox.VerticalOptions = LayoutOptions.Start;
            labelComponent.VerticalOptions = LayoutOptions.Start;
            labelComponent.VerticalTextAlignment = Xamarin.Forms.TextAlignment.Start;
            if (Device.RuntimePlatform == Device.Android)
            {
                labelComponent.Margin = new Thickness(0, -4, 0, 0);
            }
        }

        /// <summary>
        /// Adds up the Text length of each span. A null or empty span list gives 0, so the caller
        /// then chooses center alignment.
        /// </summary>
        private int CalculateTextLengthOfFormattedString(FormattedString formattedText)
        {
            int textLength = 0;
            if (formattedText.Spans != null && formattedText.Spans.Any())
            {
                foreach (Span span in formattedText.Spans)
                {
                    textLength += span.Text.Length;
                }
            }

            return textLength;
        }

        /// <summary>
        /// Chooses one of four fixed budgets. A phone gets 120 in landscape and 75 otherwise. Any
        /// other idiom gets 160 in landscape and 100 otherwise. Orientation is read from the
        /// Essentials device display through ByServices.
        /// </summary>
        private int CalculateApproximateNumberofCharactersInaLine()
        {
            DisplayOrientation orientation = ByServices.Essentials.DeviceDisplay.MainDisplayInfo.Orientation;

            if (Device.Idiom == TargetIdiom.Phone && orientation == DisplayOrientation.Landscape)
            {
                return 120;
            }

            if (Device.Idiom == TargetIdiom.Phone && orientation != DisplayOrientation.Landscape)
            {
                return 75;
            }

            if (Device.Idiom != TargetIdiom.Phone && orientation == DisplayOrientation.Landscape)
            {
                return 160;
            }

            return 100;
        }

        #region Public Properties

        public bool IsChecked
        {
            get => (bool)GetValue(IsCheckedProperty);
            set => SetValue(IsCheckedProperty, value);
        }

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public Color TextColor
        {
            get => (Color)GetValue(TextColorProperty);
            set => SetValue(TextColorProperty, value);
        }

        public Color Color
        {
            get => (Color)GetValue(ColorProperty);
            set => SetValue(ColorProperty, value);
        }

        public TextType TextType
        {
            get => (TextType)GetValue(TextTypeProperty);
            set => SetValue(TextTypeProperty, value);
        }

        public ICommand CheckedCommand
        {
            get => (ICommand)GetValue(CheckedCommandProperty);
            set => SetValue(CheckedCommandProperty, value);
        }

        public bool IsReadOnly
        {
            get => (bool)GetValue(IsReadOnlyProperty);
            set => SetValue(IsReadOnlyProperty, value);
        }

        public LabelPosition TextPosition
        {
            get => (LabelPosition)GetValue(TextPositionProperty);
            set => SetValue(TextPositionProperty, value);
        }

        /// <summary>
        /// Hides the inherited HorizontalOptions and stores its value in the field registered
        /// above, not in the base view's property.
        /// </summary>
        public LayoutOptions HorizontalOptions
        {
            get => (LayoutOptions)GetValue(HorizontalOptionsPorperty);
            set => SetValue(HorizontalOptionsPorperty, value);
        }

        public bool IsMandatory
        {
            get => (bool)GetValue(IsMandatoryProperty);
            set => SetValue(IsMandatoryProperty, value);
        }

        public double FontSize
        {
            get => (double)GetValue(FontSizeProperty);
            set => SetValue(FontSizeProperty, value);
        }

        #endregion
    }
}
