/*
 * Presents one entry control that shows one of five variants (default, password, auto-complete,
 * search or numeric stepper), chosen by the inherited ControlType. The variant-specific bindable
 * properties are declared here, grouped by the prefixes Stepper, DefaultEntry, Password,
 * AutoComplete and Search, so a page configures everything on this one element. When ControlType
 * or Renderer changes, OnPropertyChanged calls SetControlVisibility, which picks a SetUp method.
 * That method builds the variant on first use with this control as its BindingContext, binds the
 * shared properties and then the variant's own properties with this control as the explicit
 * source, and assigns the variant to Content. Built variants are kept in private fields, so
 * switching back reuses the earlier instance and its bindings.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Peldavik.Xamarin.UIControls.Enums;
using Peldavik.Xamarin.UIControls.Enums.NumericStepper;
using Peldavik.Xamarin.UIControls.Interfaces.EntryControl;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.ComponentModel;

namespace Peldavik.Xamarin.UIControls.EntryControls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PELDAVIKEntryControl : DefaultEntryContentViewBase
    {
        /// <summary>
        /// Each of these five fields stays null until its SetUp method first runs for the matching
        /// ControlType, and then keeps that variant for the life of this control. Several variants
        /// can therefore exist at once, but only the one most recently assigned to Content is
        /// displayed.
        /// </summary>
        private PELDAVIKPasswordControl PasswordEntryControl;
        /// <summary>
        /// Also the fallback variant: SetControlVisibility builds this one for any ControlType
        /// value other than the four values it names explicitly.
        /// </summary>
        private DefaultEntryControl DefaultControl;
        /// <summary>
        /// Receives the base bindings and the AutoComplete* bindings only, so the header, footer,
        /// error and image properties bound by SetExtendedBaseProperties never reach it.
        /// </summary>
        private PELDAVIKAutoCompleteControl AutoCompleteControl;
        /// <summary>
        /// Like the auto-complete variant, it gets the base bindings plus its own Search* set, and
        /// no extended base bindings.
        /// </summary>
        private PELDAVIKSearchControl SearchControl;
        /// <summary>
        /// Built for EntryControlTypeEnum.QuantityStepper, and bound to the base properties and the
        /// Stepper* properties declared below.
        /// </summary>
        private PeldavikNumericStepper NumericStepperControl;

        /// <summary>
        /// The Stepper* properties exist on this control only as sources:
        /// SetUpStepperSpecificProperties binds each one to its counterpart on
        /// PeldavikNumericStepper. Their default mode is OneWay, so a page binding that targets one
        /// of them without a mode carries values only from the page's source into this control.
        /// default(bool) makes this one start as false.
        /// </summary>
        public static readonly BindableProperty StepperRoundToMaximumDecimalsProperty = BindableProperty.Create(
        propertyName: "StepperRoundToMaximumDecimals",
        returnType: typeof(bool),
        declaringType: typeof(PeldavikNumericStepper),
        defaultValue: default(bool),
        defaultBindingMode: BindingMode.OneWay);

        public bool StepperRoundToMaximumDecimals
        {
            // GetValue returns object, and the cast unboxes it. The cast matches because the
            // framework checks or converts assigned values against the property's returnType of
            // bool.
            get => (bool)GetValue(StepperRoundToMaximumDecimalsProperty);
            set => SetValue(StepperRoundToMaximumDecimalsProperty, value);
        }

        /// <summary>
        /// Defaults to 1. No check happens here, so 0 or a negative step is forwarded to the
        /// stepper exactly as set.
        /// </summary>
        public static readonly BindableProperty StepperStepValueProperty = BindableProperty.Create(
            propertyName: "StepperStepValue",
            returnType: typeof(int),
            declaringType: typeof(PeldavikNumericStepper),
            defaultValue: 1,
            defaultBindingMode: BindingMode.OneWay);

        /// <summary>
        /// Typed int, unlike the double minimum and maximum values, so fractional steps cannot be
        /// expressed through this property.
        /// </summary>
        public int StepperStepValue
        {
            get => (int)GetValue(StepperStepValueProperty);
            set => SetValue(StepperStepValueProperty, value);
        }

        /// <summary>
        /// Thickness takes left, top, right and bottom, in that order. The default therefore gives
        /// 10 units of padding on the left and right and none above or below.
        /// </summary>
        public static readonly BindableProperty StepperIconLayoutPaddingProperty = BindableProperty.Create(
            propertyName: "StepperIconLayoutPadding",
            returnType: typeof(Thickness),
            declaringType: typeof(PeldavikNumericStepper),
            defaultValue: new Thickness(10.00, 0.00, 10.00, 0.00),
            defaultBindingMode: BindingMode.OneWay);

        public Thickness StepperIconLayoutPadding
        {
            get => (Thickness)GetValue(StepperIconLayoutPaddingProperty);
            set => SetValue(StepperIconLayoutPaddingProperty, value);
        }

        /// <summary>
        /// Starts as false through default(bool), and is passed unchanged to
        /// PeldavikNumericStepper.AutoReverseProperty.
        /// </summary>
        public static readonly BindableProperty StepperAutoReverseProperty = BindableProperty.Create(
            propertyName: "StepperAutoReverse",
            returnType: typeof(bool),
            declaringType: typeof(PeldavikNumericStepper),
            defaultValue: default(bool),
            defaultBindingMode: BindingMode.OneWay);

        public bool StepperAutoReverse
        {
            get => (bool)GetValue(StepperAutoReverseProperty);
            set => SetValue(StepperAutoReverseProperty, value);
        }

        /// <summary>
        /// Defaults to 2 and is forwarded to MaximumDecimalDigitsProperty. It works together with
        /// StepperRoundToMaximumDecimals, which also reaches the stepper through its own binding.
        /// </summary>
        public static readonly BindableProperty StepperMaximumDecimalDigitsProperty = BindableProperty.Create(
            propertyName: "StepperMaximumDecimalDigits",
            returnType: typeof(int),
            declaringType: typeof(PeldavikNumericStepper),
            defaultValue: 2,
            defaultBindingMode: BindingMode.OneWay);

        public int StepperMaximumDecimalDigits
        {
            get => (int)GetValue(StepperMaximumDecimalDigitsProperty);
            set => SetValue(StepperMaximumDecimalDigitsProperty, value);
        }

        /// <summary>
        /// Default width is 100 device-independent units. Any width set here goes only to the
        /// stepper's EntryWidthProperty, not to this control's WidthRequest.
        /// </summary>
        public static readonly BindableProperty StepperEntryWidthProperty = BindableProperty.Create(
            propertyName: "StepperEntryWidth",
            returnType: typeof(double),
            declaringType: typeof(PeldavikNumericStepper),
            defaultValue: 100.00,
            defaultBindingMode: BindingMode.OneWay);

        public double StepperEntryWidth
        {
            get => (double)GetValue(StepperEntryWidthProperty);
            set => SetValue(StepperEntryWidthProperty, value);
        }

        /// <summary>
        /// StepperIconHeight and StepperIconWidth both default to 15, so the icons are square
        /// unless only one of the two is changed.
        /// </summary>
        public static readonly BindableProperty StepperIconHeightProperty = BindableProperty.Create(
            propertyName: "StepperIconHeight",
            returnType: typeof(double),
            declaringType: typeof(PeldavikNumericStepper),
            defaultValue: 15.00,
            defaultBindingMode: BindingMode.OneWay);

        public double StepperIconHeight
        {
            get => (double)GetValue(StepperIconHeightProperty);
            set => SetValue(StepperIconHeightProperty, value);
        }

        public static readonly BindableProperty StepperIconWidthProperty = BindableProperty.Create(
            propertyName: "StepperIconWidth",
            returnType: typeof(double),
            declaringType: typeof(PeldavikNumericStepper),
            defaultValue: 15.00,
            defaultBindingMode: BindingMode.OneWay);

        public double StepperIconWidth
        {
            get => (double)GetValue(StepperIconWidthProperty);
            set => SetValue(StepperIconWidthProperty, value);
        }

        /// <summary>
        /// Defaults to Color.White and is forwarded to IconBackgroundColorProperty on the stepper.
        /// </summary>
        public static readonly BindableProperty StepperIconBackgroundColorProperty = BindableProperty.Create(
            propertyName: "StepperIconBackgroundColor",
            returnType: typeof(Color),
            declaringType: typeof(PeldavikNumericStepper),
            defaultValue: Color.White,
            defaultBindingMode: BindingMode.OneWay);

        public Color StepperIconBackgroundColor
        {
            get => (Color)GetValue(StepperIconBackgroundColorProperty);
            set => SetValue(StepperIconBackgroundColorProperty, value);
        }

        /// <summary>
        /// With Thickness(0, 0, 0, 1), only the bottom edge has a thickness of 1 by default, and
        /// the left, top and right edges are 0.
        /// </summary>
        public static readonly BindableProperty StepperBorderThicknessProperty = BindableProperty.Create(
            propertyName: "StepperBorderThickness",
            returnType: typeof(Thickness),
            declaringType: typeof(PeldavikNumericStepper),
            defaultValue: new Thickness(0,0,0,1),
            defaultBindingMode: BindingMode.OneWay);

        public Thickness StepperBorderThickness
        {
            get => (Thickness)GetValue(StepperBorderThicknessProperty);
            set => SetValue(StepperBorderThicknessProperty, value);
        }

        /// <summary>
        /// Defaults to StepButtonsAlignment.Both. The value is passed through to
        /// ButtonsAlignmentProperty.
        /// </summary>
        public static readonly BindableProperty StepperButtonsAlignmentProperty = BindableProperty.Create(
            propertyName: "StepperButtonsAlignment",
            returnType: typeof(StepButtonsAlignment),
            declaringType: typeof(PeldavikNumericStepper),
            defaultValue: StepButtonsAlignment.Both,
            defaultBindingMode: BindingMode.OneWay);

        public StepButtonsAlignment StepperButtonsAlignment
        {
            get => (StepButtonsAlignment)GetValue(StepperButtonsAlignmentProperty);
            set => SetValue(StepperButtonsAlignmentProperty, value);
        }

        /// <summary>
        /// Defaults to 100. Nothing in this class checks it against StepperMinimumValue, so an
        /// inverted pair such as minimum 50 and maximum 10 reaches the stepper exactly as set.
        /// </summary>
        public static readonly BindableProperty StepperMaximumValueProperty = BindableProperty.Create(
            propertyName: "StepperMaximumValue",
            returnType: typeof(double),
            declaringType: typeof(PeldavikNumericStepper),
            defaultValue: 100.00,
            defaultBindingMode: BindingMode.OneWay);

        public double StepperMaximumValue
        {
            get => (double)GetValue(StepperMaximumValueProperty);
            set => SetValue(StepperMaximumValueProperty, value);
        }

        /// <summary>
        /// Defaults to 0.00, which with the default maximum of 100 gives the stepper the pair 0 and
        /// 100 unless either is overridden.
        /// </summary>
        public static readonly BindableProperty StepperMinimumValueProperty = BindableProperty.Create(
            propertyName: "StepperMinimumValue",
            returnType: typeof(double),
            declaringType: typeof(PeldavikNumericStepper),
            defaultValue: 0.00,
            defaultBindingMode: BindingMode.OneWay);

        public double StepperMinimumValue
        {
            get => (double)GetValue(StepperMinimumValueProperty);
            set => SetValue(StepperMinimumValueProperty, value);
        }

        /// <summary>
        /// The default is an embedded-resource URI: a resource path, then ?assembly= and this
        /// assembly's full display name. Uri.EscapeUriString percent-encodes the spaces in that
        /// display name, for example the ones after its commas, so the assembled string stays a
        /// single URI.
        /// </summary>
        public static readonly BindableProperty StepperDecrementIconProperty = BindableProperty.Create(
            propertyName: "StepperDecrementIcon",
            returnType: typeof(string),
            declaringType: typeof(PeldavikNumericStepper),
            defaultValue: "resource://Peldavik.Xamarin.UIControls.Images.substract.svg?assembly=" + Uri.EscapeUriString(typeof(PELDAVIKEntryControl).Assembly.FullName),
            defaultBindingMode: BindingMode.OneWay);

        public string StepperDecrementIcon
        {
            get => (string)GetValue(StepperDecrementIconProperty);
            set => SetValue(StepperDecrementIconProperty, value);
        }

        /// <summary>
        /// Built the same way as the decrement icon's default: same resource scheme, same escaped
        /// assembly name, different image path.
        /// </summary>
        public static readonly BindableProperty StepperIncrementIconProperty = BindableProperty.Create(
            propertyName: "StepperIncrementIcon",
            returnType: typeof(string),
            declaringType: typeof(PeldavikNumericStepper),
            defaultValue: "resource://Peldavik.Xamarin.UIControls.Images.add.svg?assembly=" + Uri.EscapeUriString(typeof(PELDAVIKEntryControl).Assembly.FullName),
            defaultBindingMode: BindingMode.OneWay);

        public string StepperIncrementIcon
        {
            get => (string)GetValue(StepperIncrementIconProperty);
            set => SetValue(StepperIncrementIconProperty, value);
        }

        /// <summary>
        /// Defaults to true, the only Stepper* bool that does. StepperAutoReverse and
        /// StepperRoundToMaximumDecimals both start false.
        /// </summary>
        public static readonly BindableProperty StepperIsEditableProperty = BindableProperty.Create(
            propertyName: "StepperIsEditable",
            returnType: typeof(bool),
            declaringType: typeof(PeldavikNumericStepper),
            defaultValue: true,
            defaultBindingMode: BindingMode.OneWay);

        public bool StepperIsEditable
        {
            get => (bool)GetValue(StepperIsEditableProperty);
            set => SetValue(StepperIsEditableProperty, value);
        }

        /// <summary>
        /// Defaults to Color.Black. The target it binds to on the stepper keeps the Stepper prefix
        /// in its name, StepperImageFillColorProperty.
        /// </summary>
        public static readonly BindableProperty StepperImageFillColorProperty = BindableProperty.Create(
            propertyName: "StepperImageFillColor",
            returnType: typeof(Color),
            declaringType: typeof(PeldavikNumericStepper),
            defaultValue: Color.Black,
            defaultBindingMode: BindingMode.OneWay);

        public Color StepperImageFillColor
        {
            get => (Color)GetValue(StepperImageFillColorProperty);
            set => SetValue(StepperImageFillColorProperty, value);
        }

        /// <summary>
        /// Static field initializers run in textual order, so this string must stay above
        /// DefaultEntryImageSourceProperty, whose initializer reads it. Moved below, it would still
        /// be null when BindableProperty.Create ran, and the property's default would be null. It
        /// holds the same URI text as defaultShowPasswordValue.
        /// </summary>
        private static string defaultValue = "resource://Peldavik.Xamarin.UIControls.Images.ShowPass.svg?assembly=" + Uri.EscapeUriString(typeof(PELDAVIKEntryControl).Assembly.FullName);

        /// <summary>
        /// Bound by SetDefaultSpecificProperties to
        /// DefaultEntryControl.DefaultEntryImageSourceProperty, so the value is used only by the
        /// default variant.
        /// </summary>
        public static readonly BindableProperty DefaultEntryImageSourceProperty = BindableProperty.Create(
            propertyName: nameof(DefaultEntryImageSource),
            returnType: typeof(string),
            declaringType: typeof(PELDAVIKEntryControl),
            defaultValue: defaultValue,
            defaultBindingMode: BindingMode.OneWay);

        public string DefaultEntryImageSource
        {
            get { return (string)GetValue(DefaultEntryImageSourceProperty); }
            set { SetValue(DefaultEntryImageSourceProperty, value); }
        }

        /// <summary>
        /// Starts false. Unlike PasswordIsError, it has no propertyChanged callback, so changes are
        /// only forwarded through the binding.
        /// </summary>
        public static readonly BindableProperty DefaultEntryIsErrorProperty = BindableProperty.Create(
            propertyName: "DefaultEntryIsError",
            returnType: typeof(bool),
            declaringType: typeof(PELDAVIKEntryControl),
            defaultValue: false,
            defaultBindingMode: BindingMode.OneWay);

        public bool DefaultEntryIsError
        {
            get { return (bool)GetValue(DefaultEntryIsErrorProperty); }
            set { SetValue(DefaultEntryIsErrorProperty, value); }
        }

        /// <summary>
        /// Defaults to null, so unless a command is supplied the default variant's
        /// DefaultEntryImageTappedCommandProperty is bound to null.
        /// </summary>
        public static readonly BindableProperty DefaultEntryImageTappedCommandProperty = BindableProperty.Create(
            propertyName: nameof(DefaultEntryImageTappedCommand),
            returnType: typeof(ICommand),
            declaringType: typeof(PELDAVIKEntryControl),
            defaultValue: null,
            defaultBindingMode: BindingMode.OneWay);

        public ICommand DefaultEntryImageTappedCommand
        {
            get => (ICommand)GetValue(DefaultEntryImageTappedCommandProperty);
            set => SetValue(DefaultEntryImageTappedCommandProperty, value);
        }

        /// <summary>
        /// Declared before PasswordShowTextImageSourceProperty for the same initializer-order
        /// reason as defaultValue: the Create call below reads it while static fields are being set
        /// up.
        /// </summary>
        private static string defaultShowPasswordValue = "resource://Peldavik.Xamarin.UIControls.Images.ShowPass.svg?assembly=" + Uri.EscapeUriString(typeof(PELDAVIKEntryControl).Assembly.FullName);

        public static readonly BindableProperty PasswordShowTextImageSourceProperty = BindableProperty.Create(
            propertyName: nameof(PasswordShowTextImageSource),
            returnType: typeof(string),
            declaringType: typeof(PELDAVIKEntryControl),
            defaultValue: defaultShowPasswordValue,
            defaultBindingMode: BindingMode.OneWay);

        public string PasswordShowTextImageSource
        {
            get => (string)GetValue(PasswordShowTextImageSourceProperty);
            set => SetValue(PasswordShowTextImageSourceProperty, value);
        }

        /// <summary>
        /// Also read by a later static initializer, so it must stay above
        /// PasswordHideTextImageSourceProperty.
        /// </summary>
        private static string defaultHidePasswordValue = "resource://Peldavik.Xamarin.UIControls.Images.HidePass.svg?assembly=" + Uri.EscapeUriString(typeof(PELDAVIKEntryControl).Assembly.FullName);

        public static readonly BindableProperty PasswordHideTextImageSourceProperty = BindableProperty.Create(
            propertyName: nameof(PasswordHideTextImageSource),
            returnType: typeof(string),
            declaringType: typeof(PELDAVIKEntryControl),
            defaultValue: defaultHidePasswordValue,
            defaultBindingMode: BindingMode.OneWay);

        public string PasswordHideTextImageSource
        {
            get => (string)GetValue(PasswordHideTextImageSourceProperty);
            set => SetValue(PasswordHideTextImageSourceProperty, value);
        }

        /// <summary>
        /// Property-changed callback for PasswordIsError. Xamarin.Forms calls it after the new
        /// value is stored, and by default only when the value actually differs from the old one.
        /// It writes True or False to the console output. newValue is a boxed bool here, so the
        /// ToString call does not meet null.
        /// </summary>
        private static void OnErrorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            Console.WriteLine(newValue.ToString());
        }

        /// <summary>
        /// The only property declared in this class with a propertyChanged callback. Every other
        /// property here relies solely on its binding to pass changes on.
        /// </summary>
        public static readonly BindableProperty PasswordIsErrorProperty = BindableProperty.Create(
            propertyName: "PasswordIsError",
            returnType: typeof(bool),
            declaringType: typeof(PELDAVIKEntryControl),
            defaultValue: false,
            defaultBindingMode: BindingMode.OneWay,
            propertyChanged: OnErrorChanged);

        public bool PasswordIsError
        {
            get { return (bool)GetValue(PasswordIsErrorProperty); }
            set { SetValue(PasswordIsErrorProperty, value); }
        }

        /// <summary>
        /// Bindable property for a collection of suggestions the auto complete control will use to generate suggestions
        /// </summary>
        public static readonly BindableProperty AutoCompleteSuggestionsSourceProperty = BindableProperty.Create(
            propertyName: nameof(AutoCompleteSuggestionsSource),
            returnType: typeof(IEnumerable<ISuggestionsView>),
            declaringType: typeof(PELDAVIKEntryControl),
            defaultValue: null,
            defaultBindingMode: BindingMode.TwoWay);

        /// <summary>
        /// This property's default mode is TwoWay, unlike most of the class. A binding that targets
        /// it without naming a mode therefore also pushes new values assigned to this property back
        /// to its source.
        /// </summary>
        public IEnumerable<ISuggestionsView> AutoCompleteSuggestionsSource
        {
            get => (IEnumerable<ISuggestionsView>)GetValue(AutoCompleteSuggestionsSourceProperty);
            set => SetValue(AutoCompleteSuggestionsSourceProperty, value);
        }

        /// <summary>
        /// Bindable property for auto complete reset image source
        /// </summary>
        private static string defaultClearDataValue = "resource://Peldavik.Xamarin.UIControls.Images.Clear.svg?assembly=" + Uri.EscapeUriString(typeof(PELDAVIKEntryControl).Assembly.FullName);

        /// <summary>
        /// Its default comes from defaultClearDataValue, which must stay declared above this line
        /// because static initializers run top to bottom.
        /// </summary>
        public static readonly BindableProperty AutoCompleteResetImageSourceProperty = BindableProperty.Create(
            propertyName: nameof(AutoCompleteResetImageSource),
            returnType: typeof(string),
            declaringType: typeof(PELDAVIKEntryControl),
            defaultValue: defaultClearDataValue,
            defaultBindingMode: BindingMode.OneWay);

        public string AutoCompleteResetImageSource
        {
            get => (string)GetValue(AutoCompleteResetImageSourceProperty);
            set => SetValue(AutoCompleteResetImageSourceProperty, value);
        }

        /// <summary>
        /// Bindable property for the auto complete suggestion type. 
        /// </summary>
        public static readonly BindableProperty AutoCompleteSuggestionTypeProperty = BindableProperty.Create(
            propertyName: nameof(AutoCompleteSuggestionType),
            returnType: typeof(SuggestionType),
            declaringType: typeof(PELDAVIKEntryControl),
            defaultValue: SuggestionType.List,
            defaultBindingMode: BindingMode.OneWay);

        /// <summary>
        /// Defaults to SuggestionType.List and is forwarded unchanged to the auto-complete variant
        /// by SetAutoCompleteSpecificProperties.
        /// </summary>
        public SuggestionType AutoCompleteSuggestionType
        {
            get => (SuggestionType)GetValue(AutoCompleteSuggestionTypeProperty);
            set => SetValue(AutoCompleteSuggestionTypeProperty, value);
        }

        /// <summary>
        /// Bindable property for the auto complete suggestion mode. 
        /// </summary>
        public static readonly BindableProperty AutoCompleteSuggestionModeProperty = BindableProperty.Create(
            propertyName: nameof(AutoCompleteSuggestionMode),
            returnType: typeof(SuggestionMode),
            declaringType: typeof(PELDAVIKEntryControl),
            defaultValue: SuggestionMode.Single,
            defaultBindingMode: BindingMode.OneWay);

        /// <summary>
        /// Defaults to SuggestionMode.Single and reaches the auto-complete variant through the same
        /// binding pass as the suggestion type.
        /// </summary>
        public SuggestionMode AutoCompleteSuggestionMode
        {
            get => (SuggestionMode)GetValue(AutoCompleteSuggestionModeProperty);
            set => SetValue(AutoCompleteSuggestionModeProperty, value);
        }

        /// <summary>
        /// Bindable property for the auto complete minimum search characters. 
        /// Sets the minimum number of characters a user needs to enter to trigger the suggestions. 
        /// </summary>
        public static readonly BindableProperty AutoCompleteMinimumSearchCharactersProperty = BindableProperty.Create(
            propertyName: nameof(AutoCompleteMinimumSearchCharacters),
            returnType: typeof(int),
            declaringType: typeof(PELDAVIKEntryControl),
            defaultValue: 3,
            defaultBindingMode: BindingMode.OneWay);

        /// <summary>
        /// No validation happens here. A value of 0 or a negative count reaches the auto-complete
        /// variant unchanged, and any threshold logic is applied there.
        /// </summary>
        public int AutoCompleteMinimumSearchCharacters
        {
            get => (int)GetValue(AutoCompleteMinimumSearchCharactersProperty);
            set => SetValue(AutoCompleteMinimumSearchCharactersProperty, value);
        }

        /// <summary>
        /// SeparatorVisibility.Default is the framework enum value, passed on without
        /// reinterpretation.
        /// </summary>
        public static readonly BindableProperty AutoCompleteSuggestionsSeparatorVisibilityProperty = BindableProperty.Create(
            propertyName: nameof(AutoCompleteSuggestionsSeparatorVisibility),
            returnType: typeof(SeparatorVisibility),
            declaringType: typeof(PELDAVIKEntryControl),
            defaultValue: SeparatorVisibility.Default,
            defaultBindingMode: BindingMode.OneWay);

        public SeparatorVisibility AutoCompleteSuggestionsSeparatorVisibility
        {
            get => (SeparatorVisibility)GetValue(AutoCompleteSuggestionsSeparatorVisibilityProperty);
            set => SetValue(AutoCompleteSuggestionsSeparatorVisibilityProperty, value);
        }

        /// <summary>
        /// Defaults to Color.LightGray, the same default as SearchSuggestionsSeparatorColor, so
        /// both variants start with matching separators.
        /// </summary>
        public static readonly BindableProperty AutoCompleteSuggestionsSeparatorColorProperty = BindableProperty.Create(
            propertyName: nameof(AutoCompleteSuggestionsSeparatorColor),
            returnType: typeof(Color),
            declaringType: typeof(PELDAVIKEntryControl),
            defaultValue: Color.LightGray,
            defaultBindingMode: BindingMode.OneWay);

        public Color AutoCompleteSuggestionsSeparatorColor
        {
            get => (Color)GetValue(AutoCompleteSuggestionsSeparatorColorProperty);
            set => SetValue(AutoCompleteSuggestionsSeparatorColorProperty, value);
        }

        /// <summary>
        /// Color.Default is the framework's value for an unset colour. It is forwarded as is, and
        /// the auto-complete variant decides what it means.
        /// </summary>
        public static readonly BindableProperty AutoCompleteSuggestionsBackgroundColorProperty = BindableProperty.Create(
            propertyName: nameof(AutoCompleteSuggestionsBackgroundColor),
            returnType: typeof(Color),
            declaringType: typeof(PELDAVIKEntryControl),
            defaultValue: Color.Default,
            defaultBindingMode: BindingMode.OneWay);

        public Color AutoCompleteSuggestionsBackgroundColor
        {
            get => (Color)GetValue(AutoCompleteSuggestionsBackgroundColorProperty);
            set => SetValue(AutoCompleteSuggestionsBackgroundColorProperty, value);
        }

        /// <summary>
        /// This and the two item text colour properties below default to Color.Default, so item
        /// background and both text colours start unset.
        /// </summary>
        public static readonly BindableProperty AutoCompleteSuggestedItemBackgroundColorProperty = BindableProperty.Create(
            propertyName: nameof(AutoCompleteSuggestedItemBackgroundColor),
            returnType: typeof(Color),
            declaringType: typeof(PELDAVIKEntryControl),
            defaultValue: Color.Default,
            defaultBindingMode: BindingMode.OneWay);

        public Color AutoCompleteSuggestedItemBackgroundColor
        {
            get => (Color)GetValue(AutoCompleteSuggestedItemBackgroundColorProperty);
            set => SetValue(AutoCompleteSuggestedItemBackgroundColorProperty, value);
        }

        public static readonly BindableProperty AutoCompleteSuggestedItemPrimaryTextColorProperty = BindableProperty.Create(
            propertyName: nameof(AutoCompleteSuggestedItemPrimaryTextColor),
            returnType: typeof(Color),
            declaringType: typeof(PELDAVIKEntryControl),
            defaultValue: Color.Default,
            defaultBindingMode: BindingMode.OneWay);

        public Color AutoCompleteSuggestedItemPrimaryTextColor
        {
            get => (Color)GetValue(AutoCompleteSuggestedItemPrimaryTextColorProperty);
            set => SetValue(AutoCompleteSuggestedItemPrimaryTextColorProperty, value);
        }

        public static readonly BindableProperty AutoCompleteSuggestedItemSecondaryTextColorProperty = BindableProperty.Create(
            propertyName: nameof(AutoCompleteSuggestedItemSecondaryTextColor),
            returnType: typeof(Color),
            declaringType: typeof(PELDAVIKEntryControl),
            defaultValue: Color.Default,
            defaultBindingMode: BindingMode.OneWay);

        public Color AutoCompleteSuggestedItemSecondaryTextColor
        {
            get => (Color)GetValue(AutoCompleteSuggestedItemSecondaryTextColorProperty);
            set => SetValue(AutoCompleteSuggestedItemSecondaryTextColorProperty, value);
        }

        /// <summary>
        /// Primary and secondary font sizes default to 16 and 12, the same pair the search
        /// variant's label sizes use.
        /// </summary>
        public static readonly BindableProperty AutoCompleteSuggestedItemPrimaryFontSizeProperty = BindableProperty.Create(
            propertyName: nameof(AutoCompleteSuggestedItemPrimaryFontSize),
            returnType: typeof(double),
            declaringType: typeof(PELDAVIKEntryControl),
            defaultValue: 16.00,
            defaultBindingMode: BindingMode.OneWay);

        public double AutoCompleteSuggestedItemPrimaryFontSize
        {
            get => (double)GetValue(AutoCompleteSuggestedItemPrimaryFontSizeProperty);
            set => SetValue(AutoCompleteSuggestedItemPrimaryFontSizeProperty, value);
        }

        public static readonly BindableProperty AutoCompleteSuggestedItemSecondaryFontSizeProperty = BindableProperty.Create(
            propertyName: nameof(AutoCompleteSuggestedItemSecondaryFontSize),
            returnType: typeof(double),
            declaringType: typeof(PELDAVIKEntryControl),
            defaultValue: 12.00,
            defaultBindingMode: BindingMode.OneWay);

        public double AutoCompleteSuggestedItemSecondaryFontSize
        {
            get => (double)GetValue(AutoCompleteSuggestedItemSecondaryFontSizeProperty);
            set => SetValue(AutoCompleteSuggestedItemSecondaryFontSizeProperty, value);
        }

        /// <summary>
        /// Defaults to 120. It is forwarded to AutoCompleteSuggestionsHeightRequestProperty and
        /// does not change this control's own HeightRequest.
        /// </summary>
        public static readonly BindableProperty AutoCompleteSuggestionsHeightRequestProperty = BindableProperty.Create(
            propertyName: nameof(AutoCompleteSuggestionsHeightRequest),
            returnType: typeof(double),
            declaringType: typeof(PELDAVIKEntryControl),
            defaultValue: 120.00,
            defaultBindingMode: BindingMode.OneWay);

        public double AutoCompleteSuggestionsHeightRequest
        {
            get => (double)GetValue(AutoCompleteSuggestionsHeightRequestProperty);
            set => SetValue(AutoCompleteSuggestionsHeightRequestProperty, value);
        }

        /// <summary>
        /// Bindable property for the search selected item command. 
        /// This property is executed when the user selects one of the suggeested items
        /// </summary>
        public static readonly BindableProperty SearchSelectedItemCommandProperty = BindableProperty.Create(
            propertyName: nameof(SearchSelectedItemCommand),
            returnType: typeof(ICommand),
            declaringType: typeof(PELDAVIKEntryControl),
            defaultValue: null,
            defaultBindingMode: BindingMode.OneWay);

        /// <summary>
        /// Defaults to null. SetSearchSpecificProperties binds it to the search variant, which then
        /// receives null unless a command is supplied.
        /// </summary>
        public ICommand SearchSelectedItemCommand
        {
            get => (ICommand)GetValue(SearchSelectedItemCommandProperty);
            set => SetValue(SearchSelectedItemCommandProperty, value);
        }

        /// <summary>
        /// Bindable property for search suggestions source. 
        /// This property is used to bind to suggestion source used to make suggested items
        /// </summary>
        public static readonly BindableProperty SearchSuggestionsSourceProperty = BindableProperty.Create(
            propertyName: nameof(SearchSuggestionsSource),
            returnType: typeof(IEnumerable<ISuggestionsView>),
            declaringType: typeof(PELDAVIKEntryControl),
            defaultValue: null,
            defaultBindingMode: BindingMode.TwoWay);

        /// <summary>
        /// TwoWay by default, matching AutoCompleteSuggestionsSource. A binding on it without an
        /// explicit mode also sends values assigned here back to its source.
        /// </summary>
        public IEnumerable<ISuggestionsView> SearchSuggestionsSource
        {
            get => (IEnumerable<ISuggestionsView>)GetValue(SearchSuggestionsSourceProperty);
            set => SetValue(SearchSuggestionsSourceProperty, value);
        }

        /// <summary>
        /// Bindable property for the recent search suggestions source. 
        /// </summary>
        public static readonly BindableProperty SearchRecentSuggestionsSourceProperty = BindableProperty.Create(
            propertyName: nameof(SearchRecentSuggestionsSource),
            returnType: typeof(IEnumerable<ISuggestionsView>),
            declaringType: typeof(PELDAVIKEntryControl),
            defaultValue: null,
            defaultBindingMode: BindingMode.TwoWay);

        /// <summary>
        /// A second TwoWay source, kept separate from SearchSuggestionsSource and bound to its own
        /// property on the search variant.
        /// </summary>
        public IEnumerable<ISuggestionsView> SearchRecentSuggestionsSource
        {
            get => (IEnumerable<ISuggestionsView>)GetValue(SearchRecentSuggestionsSourceProperty);
            set => SetValue(SearchRecentSuggestionsSourceProperty, value);
        }

        /// <summary>
        /// Bindable property for the search image source
        /// </summary>
        private static string defaultSearchDataValue = "resource://Peldavik.Xamarin.UIControls.Images.Search.svg?assembly=" + Uri.EscapeUriString(typeof(PELDAVIKEntryControl).Assembly.FullName);

        /// <summary>
        /// Its default comes from defaultSearchDataValue, which is declared just above so that it
        /// is already set when this initializer runs.
        /// </summary>
        public static readonly BindableProperty SearchImageSourceProperty = BindableProperty.Create(
            propertyName: nameof(SearchImageSource),
            returnType: typeof(string),
            declaringType: typeof(PELDAVIKEntryControl),
            defaultValue: defaultSearchDataValue,
            defaultBindingMode: BindingMode.OneWay);

        public string SearchImageSource
        {
            get => (string)GetValue(SearchImageSourceProperty);
            set => SetValue(SearchImageSourceProperty, value);
        }

        /// <summary>
        /// Bindable property for the search minimum search characters. 
        /// Sets the minimum number of characters a user needs to enter to trigger the suggestions. 
        /// </summary>
        public static readonly BindableProperty SearchMinimumSearchCharactersProperty = BindableProperty.Create(
            propertyName: nameof(SearchMinimumSearchCharacters),
            returnType: typeof(int),
            declaringType: typeof(PELDAVIKEntryControl),
            defaultValue: 3,
            defaultBindingMode: BindingMode.OneWay);

        /// <summary>
        /// Defaults to 3, like the auto-complete threshold, but the two are independent properties
        /// bound to different variants.
        /// </summary>
        public int SearchMinimumSearchCharacters
        {
            get => (int)GetValue(SearchMinimumSearchCharactersProperty);
            set => SetValue(SearchMinimumSearchCharactersProperty, value);
        }

        /// <summary>
        /// The Search* appearance properties below mirror the AutoComplete* ones in type and
        /// default value, but each set reaches only its own variant.
        /// </summary>
        public static readonly BindableProperty SearchSuggestionsSeparatorVisibilityProperty = BindableProperty.Create(
            propertyName: nameof(SearchSuggestionsSeparatorVisibility),
            returnType: typeof(SeparatorVisibility),
            declaringType: typeof(PELDAVIKEntryControl),
            defaultValue: SeparatorVisibility.Default,
            defaultBindingMode: BindingMode.OneWay);

        public SeparatorVisibility SearchSuggestionsSeparatorVisibility
        {
            get => (SeparatorVisibility)GetValue(SearchSuggestionsSeparatorVisibilityProperty);
            set => SetValue(SearchSuggestionsSeparatorVisibilityProperty, value);
        }

        public static readonly BindableProperty SearchSuggestionsSeparatorColorProperty = BindableProperty.Create(
            propertyName: nameof(SearchSuggestionsSeparatorColor),
            returnType: typeof(Color),
            declaringType: typeof(PELDAVIKEntryControl),
            defaultValue: Color.LightGray,
            defaultBindingMode: BindingMode.OneWay);

        public Color SearchSuggestionsSeparatorColor
        {
            get => (Color)GetValue(SearchSuggestionsSeparatorColorProperty);
            set => SetValue(SearchSuggestionsSeparatorColorProperty, value);
        }

        /// <summary>
        /// Color.Default here and in the two item colour properties below means no colour is set,
        /// and the search variant decides how to treat it.
        /// </summary>
        public static readonly BindableProperty SearchSuggestionsBackgroundColorProperty = BindableProperty.Create(
            propertyName: nameof(SearchSuggestionsBackgroundColor),
            returnType: typeof(Color),
            declaringType: typeof(PELDAVIKEntryControl),
            defaultValue: Color.Default,
            defaultBindingMode: BindingMode.OneWay);

        public Color SearchSuggestionsBackgroundColor
        {
            get => (Color)GetValue(SearchSuggestionsBackgroundColorProperty);
            set => SetValue(SearchSuggestionsBackgroundColorProperty, value);
        }

        public static readonly BindableProperty SearchSuggestedItemBackgroundColorProperty = BindableProperty.Create(
            propertyName: nameof(SearchSuggestedItemBackgroundColor),
            returnType: typeof(Color),
            declaringType: typeof(PELDAVIKEntryControl),
            defaultValue: Color.Default,
            defaultBindingMode: BindingMode.OneWay);

        public Color SearchSuggestedItemBackgroundColor
        {
            get => (Color)GetValue(SearchSuggestedItemBackgroundColorProperty);
            set => SetValue(SearchSuggestedItemBackgroundColorProperty, value);
        }

        public static readonly BindableProperty SearchSuggestedItemPrimaryTextColorProperty = BindableProperty.Create(
            propertyName: nameof(SearchSuggestedItemPrimaryTextColor),
            returnType: typeof(Color),
            declaringType: typeof(PELDAVIKEntryControl),
            defaultValue: Color.Default,
            defaultBindingMode: BindingMode.OneWay);

        public Color SearchSuggestedItemPrimaryTextColor
        {
            get => (Color)GetValue(SearchSuggestedItemPrimaryTextColorProperty);
            set => SetValue(SearchSuggestedItemPrimaryTextColorProperty, value);
        }

        public static readonly BindableProperty SearchSuggestedItemSecondaryTextColorProperty = BindableProperty.Create(
            propertyName: nameof(SearchSuggestedItemSecondaryTextColor),
            returnType: typeof(Color),
            declaringType: typeof(PELDAVIKEntryControl),
            defaultValue: Color.Default,
            defaultBindingMode: BindingMode.OneWay);

        public Color SearchSuggestedItemSecondaryTextColor
        {
            get => (Color)GetValue(SearchSuggestedItemSecondaryTextColorProperty);
            set => SetValue(SearchSuggestedItemSecondaryTextColorProperty, value);
        }

        /// <summary>
        /// The name uses LabelFontSize where the auto-complete equivalent uses FontSize. The
        /// defaults are still 16 for primary and 12 for secondary.
        /// </summary>
        public static readonly BindableProperty SearchSuggestedItemPrimaryLabelFontSizeProperty = BindableProperty.Create(
            propertyName: nameof(SearchSuggestedItemPrimaryLabelFontSize),
            returnType: typeof(double),
            declaringType: typeof(PELDAVIKEntryControl),
            defaultValue: 16.00,
            defaultBindingMode: BindingMode.OneWay);

        public double SearchSuggestedItemPrimaryLabelFontSize
        {
            get => (double)GetValue(SearchSuggestedItemPrimaryLabelFontSizeProperty);
            set => SetValue(SearchSuggestedItemPrimaryLabelFontSizeProperty, value);
        }

        public static readonly BindableProperty SearchSuggestedItemSecondaryLabelFontSizeProperty = BindableProperty.Create(
            propertyName: nameof(SearchSuggestedItemSecondaryLabelFontSize),
            returnType: typeof(double),
            declaringType: typeof(PELDAVIKEntryControl),
            defaultValue: 12.00,
            defaultBindingMode: BindingMode.OneWay);

        public double SearchSuggestedItemSecondaryLabelFontSize
        {
            get => (double)GetValue(SearchSuggestedItemSecondaryLabelFontSizeProperty);
            set => SetValue(SearchSuggestedItemSecondaryLabelFontSizeProperty, value);
        }

        /// <summary>
        /// Defaults to 120 and goes only to SearchSuggestionsHeightRequestProperty on the search
        /// variant.
        /// </summary>
        public static readonly BindableProperty SearchSuggestionsHeightRequestProperty = BindableProperty.Create(
            propertyName: nameof(SearchSuggestionsHeightRequest),
            returnType: typeof(double),
            declaringType: typeof(PELDAVIKEntryControl),
            defaultValue: 120.00,
            defaultBindingMode: BindingMode.OneWay);

        public double SearchSuggestionsHeightRequest
        {
            get => (double)GetValue(SearchSuggestionsHeightRequestProperty);
            set => SetValue(SearchSuggestionsHeightRequestProperty, value);
        }

        /// <summary>
        /// Bindable property for the serach mode. 
        /// </summary>
        public static readonly BindableProperty SearchTypeProperty = BindableProperty.Create(
            propertyName: nameof(SearchType),
            returnType: typeof(SearchType),
            declaringType: typeof(PELDAVIKEntryControl),
            defaultValue: SearchType.Both,
            defaultBindingMode: BindingMode.OneWay);

        /// <summary>
        /// Inside this class the name SearchType refers to both this property and the enum type.
        /// C#'s name lookup resolves typeof(SearchType) and SearchType.Both to the enum, and nameof
        /// yields "SearchType" in either case.
        /// </summary>
        public SearchType SearchType
        {
            get => (SearchType)GetValue(SearchTypeProperty);
            set => SetValue(SearchTypeProperty, value);
        }

        /// <summary>
        /// No variant is built in the constructor. One is created only when OnPropertyChanged sees
        /// a ControlType or Renderer change.
        /// </summary>
        public PELDAVIKEntryControl()
        {
            // Loads the compiled XAML for this partial class; the XamlCompilation attribute makes
            // that XAML compiled at build time.
            InitializeComponent();
        }

        /// <summary>
        /// Calls the control based on the property changed. 
        /// </summary>
        protected override void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            // The base call keeps the normal change notification for every property. The two
            // checks below only add the variant switch on top of it.
            base.OnPropertyChanged(propertyName);

            // If ControlType is set before the control is attached, the variant is built here
            // right away. A later Renderer change calls SetControlVisibility again, which then
            // only reassigns the existing variant to Content.
            if(propertyName == "ControlType")
            {
                SetControlVisibility();
            }

            // If ControlType is never assigned, no ControlType notification is raised. This
            // Renderer check is then what builds the first variant, using ControlType's current
            // value.
            if (propertyName == "Renderer")
            {
                SetControlVisibility();
            }
        }

        /// <summary>
        /// Sets the control visbility bsed on the control type
        /// </summary>
        private void SetControlVisibility()
        {
            // Each case picks exactly one SetUp method, and each SetUp method ends by assigning
            // Content. Only the variant of the last ControlType seen is visible.
            switch (ControlType)
            {
                case EntryControlTypeEnum.Password:
                    this.SetUpPasswordControl();
                    break;
                case EntryControlTypeEnum.AutoComplete:
                    this.SetUpAutoCompleteControl();
                    break;
                case EntryControlTypeEnum.Search:
                    this.SetUpSearchControl();
                    break;
                case EntryControlTypeEnum.QuantityStepper:
                    this.SetUpNumericStepper();
                    break;
                // Any value not matched above, including values added to EntryControlTypeEnum
                // later, falls through to the default entry variant.
                default:
                    this.SetUpDefaultControl();
                    break;
            }
        }

        private void SetUpNumericStepper()
        {
            // This null check makes each SetUp method build its variant and bindings at most once
            // per instance. A later call for the same type shows the variant built before.
            if (NumericStepperControl is null)
            {
                // BindingContext = this lets bindings inside the variant that have no explicit
                // source resolve against this control. The bindings added below name their source,
                // so they do not depend on it.
                this.NumericStepperControl = new PeldavikNumericStepper()
                {
                    BindingContext = this
                };

                // Both binding passes run before the variant becomes Content. With an explicit
                // source, each SetBinding applies the current value at once, so the variant is
                // first shown with bound values rather than its own defaults.
                SetBaseProperties(this.NumericStepperControl);
                SetUpStepperSpecificProperties(this.NumericStepperControl);
            }

            // Assigning Content replaces whichever variant was displayed. The replaced variant
            // stays in its field with its bindings still attached, so later changes to this
            // control's properties keep flowing into it while it is hidden.
            this.Content = this.NumericStepperControl;
        }

        private void SetUpSearchControl()
        {
            if (SearchControl is null)
            {
                // Same lazy pattern as the stepper: created once, given this control as
                // BindingContext, then bound.
                this.SearchControl = new PELDAVIKSearchControl()
                {
                    BindingContext = this
                };

                SetBaseProperties(this.SearchControl);
                // The search variant gets only base and Search* bindings. Header, footer and error
                // properties set on this control do not reach it.
                SetSearchSpecificProperties(this.SearchControl);
            }

            // Runs on every call, so returning to EntryControlTypeEnum.Search shows the instance
            // built the first time.
            this.Content = this.SearchControl;
        }

        private void SetUpAutoCompleteControl()
        {
            if (AutoCompleteControl is null)
            {
                // Created only on the first AutoComplete selection, then reused on later
                // selections.
                this.AutoCompleteControl = new PELDAVIKAutoCompleteControl()
                {
                    BindingContext = this
                };

                SetBaseProperties(this.AutoCompleteControl);
                SetAutoCompleteSpecificProperties(this.AutoCompleteControl);
            }

            // Replaces the current Content even when it already holds this same variant, which
            // happens when a Renderer change follows a ControlType change.
            this.Content = this.AutoCompleteControl;
        }

        private void SetUpDefaultControl()
        {
            if (DefaultControl is null)
            {
                // The default variant is one of only two variants passed to
                // SetExtendedBaseProperties. The password variant is the other.
                this.DefaultControl = new DefaultEntryControl()
                {
                    BindingContext = this
                };

                SetBaseProperties(this.DefaultControl);
                // Extended bindings are added after the base bindings because DefaultEntryControl
                // is passed as the DefaultEntryContentViewBase that SetExtendedBaseProperties
                // expects, adding the header, footer, error and image properties.
                SetExtendedBaseProperties(this.DefaultControl);
                SetDefaultSpecificProperties(this.DefaultControl);
            }

            // Also the result of the switch's default case, so any unrecognised ControlType ends
            // up showing this variant.
            this.Content = this.DefaultControl;
        }

        private void SetUpPasswordControl()
        {
            if (PasswordEntryControl is null)
            {
                // Built on the first Password selection. As with every variant, bindings are
                // created once and never removed.
                this.PasswordEntryControl = new PELDAVIKPasswordControl()
                {
                    BindingContext = this
                };

                SetBaseProperties(this.PasswordEntryControl);
                // Like the default variant, the password variant receives the extended header,
                // footer and error bindings as well as the base set.
                SetExtendedBaseProperties(this.PasswordEntryControl);

                // Binds the show and hide images and the error flag. The error flag is also the
                // property whose changes OnErrorChanged prints.
                SetPasswordSpecificProperties(this.PasswordEntryControl);
            }

            this.Content = this.PasswordEntryControl;
        }

        /// <summary>
        /// The parameter shares its name with the NumericStepperControl field and hides it inside
        /// this method. The only caller passes that field, so both refer to the same object.
        /// </summary>
        private void SetUpStepperSpecificProperties(PeldavikNumericStepper NumericStepperControl)
        {
            // Every binding here names an explicit source, this control, and leaves Mode at
            // Default. The direction is therefore taken from the DefaultBindingMode of the target
            // property on PeldavikNumericStepper, not from the Stepper* property declared on this
            // class.
            NumericStepperControl.SetBinding(PeldavikNumericStepper.AutoReverseProperty, new Binding(nameof(StepperAutoReverse), source: this));

            // Each target below is a static BindableProperty field on PeldavikNumericStepper, and
            // each path is taken with nameof, so renaming a Stepper* property here also updates
            // its binding path.
            NumericStepperControl.SetBinding(PeldavikNumericStepper.BorderThicknessProperty, new Binding(nameof(StepperBorderThickness), source: this));

            // The decrement and increment icons carry the resource URIs built in the static
            // defaults unless a page replaces them.
            NumericStepperControl.SetBinding(PeldavikNumericStepper.DecrementIconProperty, new Binding(nameof(StepperDecrementIcon), source: this));

            NumericStepperControl.SetBinding(PeldavikNumericStepper.EntryWidthProperty, new Binding(nameof(StepperEntryWidth), source: this));

            NumericStepperControl.SetBinding(PeldavikNumericStepper.IconBackgroundColorProperty, new Binding(nameof(StepperIconBackgroundColor), source: this));

            NumericStepperControl.SetBinding(PeldavikNumericStepper.IconHeightProperty, new Binding(nameof(StepperIconHeight), source: this));

            NumericStepperControl.SetBinding(PeldavikNumericStepper.IconLayoutPaddingProperty, new Binding(nameof(StepperIconLayoutPadding), source: this));

            NumericStepperControl.SetBinding(PeldavikNumericStepper.IncrementIconProperty, new Binding(nameof(StepperIncrementIcon), source: this));

            NumericStepperControl.SetBinding(PeldavikNumericStepper.IsEditableProperty, new Binding(nameof(StepperIsEditable), source: this));

            NumericStepperControl.SetBinding(PeldavikNumericStepper.MaximumDecimalDigitsProperty, new Binding(nameof(StepperMaximumDecimalDigits), source: this));

            // Maximum and minimum are bound separately, so the stepper can momentarily see a new
            // maximum together with the old minimum while a page changes both.
            NumericStepperControl.SetBinding(PeldavikNumericStepper.MaximumValueProperty, new Binding(nameof(StepperMaximumValue),source: this));

            NumericStepperControl.SetBinding(PeldavikNumericStepper.MinimumValueProperty, new Binding(nameof(StepperMinimumValue), source: this));

            NumericStepperControl.SetBinding(PeldavikNumericStepper.ButtonsAlignmentProperty, new Binding(nameof(StepperButtonsAlignment), source: this));

            // StepperStepValue is an int bound to StepValueProperty; any conversion to the
            // target's type is handled by the binding.
            NumericStepperControl.SetBinding(PeldavikNumericStepper.StepValueProperty, new Binding(nameof(StepperStepValue), source: this));

            NumericStepperControl.SetBinding(PeldavikNumericStepper.RoundToMaximumDecimalsProperty, new Binding(nameof(StepperRoundToMaximumDecimals), source: this));

            // The target keeps the Stepper prefix, StepperImageFillColorProperty, unlike the other
            // stepper targets, which drop it.
            NumericStepperControl.SetBinding(PeldavikNumericStepper.StepperImageFillColorProperty, new Binding(nameof(StepperImageFillColor), source: this));
        }

        /// <summary>
        /// Calls the PELDAVIKAutoCompleteControl properties 
        /// </summary>
        private void SetAutoCompleteSpecificProperties(PELDAVIKAutoCompleteControl AutoCompleteControl)
        {
            // Each AutoComplete* property on this control feeds the same-named property on
            // PELDAVIKAutoCompleteControl. Mode is Default, so the target property decides whether
            // values flow back.
            AutoCompleteControl.SetBinding(PELDAVIKAutoCompleteControl.AutoCompleteMinimumSearchCharactersProperty, new Binding(nameof(AutoCompleteMinimumSearchCharacters), source: this));

            // Every target here is a static property of PELDAVIKAutoCompleteControl with the same
            // name as the source property, so each pairing can be checked by name.
            AutoCompleteControl.SetBinding(PELDAVIKAutoCompleteControl.AutoCompleteResetImageSourceProperty, new Binding(nameof(AutoCompleteResetImageSource), source: this));

            AutoCompleteControl.SetBinding(PELDAVIKAutoCompleteControl.AutoCompleteSuggestionsHeightRequestProperty, new Binding(nameof(AutoCompleteSuggestionsHeightRequest), source: this));

            AutoCompleteControl.SetBinding(PELDAVIKAutoCompleteControl.AutoCompleteSuggestedItemPrimaryFontSizeProperty, new Binding(nameof(AutoCompleteSuggestedItemPrimaryFontSize), source: this));

            AutoCompleteControl.SetBinding(PELDAVIKAutoCompleteControl.AutoCompleteSuggestedItemSecondaryFontSizeProperty, new Binding(nameof(AutoCompleteSuggestedItemSecondaryFontSize), source: this));

            // The suggestions source is the one auto-complete binding whose source property
            // defaults to TwoWay on this control. Its direction between this control and the
            // variant still comes from the target's default mode.
            AutoCompleteControl.SetBinding(PELDAVIKAutoCompleteControl.AutoCompleteSuggestionsSourceProperty, new Binding(nameof(AutoCompleteSuggestionsSource), source: this));

            AutoCompleteControl.SetBinding(PELDAVIKAutoCompleteControl.AutoCompleteSuggestionModeProperty, new Binding(nameof(AutoCompleteSuggestionMode), source: this));

            AutoCompleteControl.SetBinding(PELDAVIKAutoCompleteControl.AutoCompleteSuggestionTypeProperty, new Binding(nameof(AutoCompleteSuggestionType), source: this));

            // The colour and separator bindings below pass Color.Default, Color.LightGray and
            // SeparatorVisibility.Default through unless a page sets other values.
            AutoCompleteControl.SetBinding(PELDAVIKAutoCompleteControl.AutoCompleteSuggestionsBackgroundColorProperty, new Binding(nameof(AutoCompleteSuggestionsBackgroundColor), source: this));

            AutoCompleteControl.SetBinding(PELDAVIKAutoCompleteControl.AutoCompleteSuggestedItemBackgroundColorProperty, new Binding(nameof(AutoCompleteSuggestedItemBackgroundColor), source: this));

            AutoCompleteControl.SetBinding(PELDAVIKAutoCompleteControl.AutoCompleteSuggestedItemPrimaryTextColorProperty, new Binding(nameof(AutoCompleteSuggestedItemPrimaryTextColor), source: this));

            AutoCompleteControl.SetBinding(PELDAVIKAutoCompleteControl.AutoCompleteSuggestedItemSecondaryTextColorProperty, new Binding(nameof(AutoCompleteSuggestedItemSecondaryTextColor), source: this));

            AutoCompleteControl.SetBinding(PELDAVIKAutoCompleteControl.AutoCompleteSuggestionsSeparatorColorProperty, new Binding(nameof(AutoCompleteSuggestionsSeparatorColor), source: this));

            AutoCompleteControl.SetBinding(PELDAVIKAutoCompleteControl.AutoCompleteSuggestionsSeparatorVisibilityProperty, new Binding(nameof(AutoCompleteSuggestionsSeparatorVisibility), source: this));
        }

        /// <summary>
        /// Calls the PELDAVIKSearchControl properties
        /// </summary>
        private void SetSearchSpecificProperties(PELDAVIKSearchControl SearchControl)
        {
            // Each Search* property on this control feeds the same-named property on
            // PELDAVIKSearchControl, with the direction set by the target property's default mode.
            SearchControl.SetBinding(PELDAVIKSearchControl.SearchMinimumSearchCharactersProperty, new Binding(nameof(SearchMinimumSearchCharacters), source: this));

            // Recent suggestions and current suggestions are bound to separate target properties,
            // so the search variant can hold both collections at once.
            SearchControl.SetBinding(PELDAVIKSearchControl.SearchRecentSuggestionsSourceProperty, new Binding(nameof(SearchRecentSuggestionsSource), source: this));

            SearchControl.SetBinding(PELDAVIKSearchControl.SearchImageSourceProperty, new Binding(nameof(SearchImageSource), source: this));

            SearchControl.SetBinding(PELDAVIKSearchControl.SearchTypeProperty, new Binding(nameof(SearchType), source: this));

            // Passes the selection command through. With the null default, the variant's command
            // property is null too.
            SearchControl.SetBinding(PELDAVIKSearchControl.SearchSelectedItemCommandProperty, new Binding(nameof(SearchSelectedItemCommand), source: this));

            SearchControl.SetBinding(PELDAVIKSearchControl.SearchSuggestionsHeightRequestProperty, new Binding(nameof(SearchSuggestionsHeightRequest), source: this));

            SearchControl.SetBinding(PELDAVIKSearchControl.SearchSuggestedItemPrimaryLabelFontSizeProperty, new Binding(nameof(SearchSuggestedItemPrimaryLabelFontSize), source: this));

            SearchControl.SetBinding(PELDAVIKSearchControl.SearchSuggestedItemSecondaryLabelFontSizeProperty, new Binding(nameof(SearchSuggestedItemSecondaryLabelFontSize), source: this));

            // The main suggestions source. Like the recent source, its property on this control is
            // TwoWay by default.
            SearchControl.SetBinding(PELDAVIKSearchControl.SearchSuggestionsSourceProperty, new Binding(nameof(SearchSuggestionsSource), source: this));

            SearchControl.SetBinding(PELDAVIKSearchControl.SearchSuggestionsBackgroundColorProperty, new Binding(nameof(SearchSuggestionsBackgroundColor), source: this));

            SearchControl.SetBinding(PELDAVIKSearchControl.SearchSuggestedItemBackgroundColorProperty, new Binding(nameof(SearchSuggestedItemBackgroundColor), source: this));

            SearchControl.SetBinding(PELDAVIKSearchControl.SearchSuggestedItemPrimaryTextColorProperty, new Binding(nameof(SearchSuggestedItemPrimaryTextColor), source: this));

            SearchControl.SetBinding(PELDAVIKSearchControl.SearchSuggestedItemSecondaryTextColorProperty, new Binding(nameof(SearchSuggestedItemSecondaryTextColor), source: this));

            SearchControl.SetBinding(PELDAVIKSearchControl.SearchSuggestionsSeparatorColorProperty, new Binding(nameof(SearchSuggestionsSeparatorColor), source: this));

            SearchControl.SetBinding(PELDAVIKSearchControl.SearchSuggestionsSeparatorVisibilityProperty, new Binding(nameof(SearchSuggestionsSeparatorVisibility), source: this));
        }

        /// <summary>
        /// Calls the DefaultEntryControl properties
        /// </summary>
        private void SetDefaultSpecificProperties(DefaultEntryControl DefaultControl)
        {
            // The three DefaultEntry* bindings are the only ones specific to the default variant.
            // Everything else it shows comes from the base and extended sets.
            DefaultControl.SetBinding(DefaultEntryControl.DefaultEntryImageSourceProperty, new Binding(nameof(DefaultEntryImageSource), source: this));

            // Binds the error flag. No callback on this side reacts to it, unlike PasswordIsError.
            DefaultControl.SetBinding(DefaultEntryControl.DefaultEntryIsErrorProperty, new Binding(nameof(DefaultEntryIsError), source: this));

            // The image-tapped command is passed separately from ControlImageTappedCommand, which
            // SetExtendedBaseProperties also binds on this same variant.
            DefaultControl.SetBinding(DefaultEntryControl.DefaultEntryImageTappedCommandProperty, new Binding(nameof(DefaultEntryImageTappedCommand), source: this));
        }

        /// <summary>
        /// CAlls the PELDAVIKPasswordControl properties
        /// </summary>
        private void SetPasswordSpecificProperties(PELDAVIKPasswordControl PasswordEntryControl)
        {
            // Show-text and hide-text image sources are bound one after the other. Their defaults
            // come from the static strings above, which resolve to different images.
            PasswordEntryControl.SetBinding(PELDAVIKPasswordControl.PasswordShowTextImageSourceProperty, new Binding(nameof(PasswordShowTextImageSource), source: this));

            // A change to PasswordIsError on this control first runs OnErrorChanged here and then
            // reaches the password variant through this binding.
            PasswordEntryControl.SetBinding(PELDAVIKPasswordControl.PasswordIsErrorProperty, new Binding(nameof(PasswordIsError), source: this));

            PasswordEntryControl.SetBinding(PELDAVIKPasswordControl.PasswordHideTextImageSourceProperty, new Binding(nameof(PasswordHideTextImageSource), source: this));
        }

        /// <summary>
        /// Sets the base control properties 
        /// </summary>
        private void SetBaseProperties(EntryContentViewBase BaseControl)
        {
            // The parameter is typed EntryContentViewBase, and all five variants are passed here.
            // The properties bound below are therefore the ones every variant has in common.
            BaseControl.SetBinding(global::Xamarin.Forms.Element.AutomationIdProperty, new Binding(nameof(AutomationId), source: this));

            // The inner variant requests the same height and width as this control. The
            // framework's -1 "not requested" default passes through unchanged.
            BaseControl.SetBinding(global::Xamarin.Forms.VisualElement.HeightRequestProperty, new Binding(nameof(HeightRequest), source: this));

            BaseControl.SetBinding(global::Xamarin.Forms.VisualElement.WidthRequestProperty, new Binding(nameof(WidthRequest), source: this));

            // The inner variant is painted in the same background colour as this outer control.
            BaseControl.SetBinding(global::Xamarin.Forms.VisualElement.BackgroundColorProperty, new Binding(nameof(BackgroundColor), source: this));

            BaseControl.SetBinding(EntryContentViewBase.ControlEntryHorizontalTextAlignmentProperty, new Binding(nameof(ControlEntryHorizontalTextAlignment), source: this));

            BaseControl.SetBinding(EntryContentViewBase.ControlEntryBackgroundColorProperty, new Binding(nameof(ControlEntryBackgroundColor), source: this));

            BaseControl.SetBinding(EntryContentViewBase.ControlEntryBorderColorProperty, new Binding(nameof(ControlEntryBorderColor), source: this));

            BaseControl.SetBinding(EntryContentViewBase.ControlEntryBorderWidthProperty, new Binding(nameof(ControlEntryBorderWidth), source: this));

            BaseControl.SetBinding(EntryContentViewBase.ControlEntryCornerRadiusProperty, new Binding(nameof(ControlEntryCornerRadius), source: this));

            BaseControl.SetBinding(EntryContentViewBase.ControlEntryFontSizeProperty, new Binding(nameof(ControlEntryFontSize), source: this));

            // Mode is left at Default, so whether text typed in the variant flows back to this
            // control's ControlEntryText depends on the default mode of
            // EntryContentViewBase.ControlEntryTextProperty.
            BaseControl.SetBinding(EntryContentViewBase.ControlEntryTextProperty, new Binding(nameof(ControlEntryText), source: this));

            BaseControl.SetBinding(EntryContentViewBase.ControlEntryTextColorProperty, new Binding(nameof(ControlEntryTextColor), source: this));

            BaseControl.SetBinding(EntryContentViewBase.ControlPlaceholderProperty, new Binding(nameof(ControlPlaceholder), source: this));

            BaseControl.SetBinding(EntryContentViewBase.ControlPlaceholderColorProperty, new Binding(nameof(ControlPlaceholderColor), source: this));

            BaseControl.SetBinding(EntryContentViewBase.ControlEntryImagePositionProperty, new Binding(nameof(ControlEntryImagePosition), source: this));

            // The focused, unfocused, text-changed and text-completed commands are each bound
            // separately. A null command on this control gives the variant a null command.
            BaseControl.SetBinding(EntryContentViewBase.ControlEntryFocusedCommandProperty, new Binding(nameof(ControlEntryFocusedCommand), source: this));

            BaseControl.SetBinding(EntryContentViewBase.ControlKeyboardActionTypeProperty, new Binding(nameof(ControlKeyboardActionType), source: this));

            BaseControl.SetBinding(EntryContentViewBase.ControlEntryTextChangedCommandProperty, new Binding(nameof(ControlEntryTextChangedCommand), source: this));

            BaseControl.SetBinding(EntryContentViewBase.ControlEntryTextCompletedCommandProperty, new Binding(nameof(ControlEntryTextCompletedCommand), source: this));

            BaseControl.SetBinding(EntryContentViewBase.ControlEntryUnfocusedCommandProperty, new Binding(nameof(ControlEntryUnfocusedCommand), source: this));

            BaseControl.SetBinding(EntryContentViewBase.ControlEntryFontAttributeProperty, new Binding(nameof(ControlEntryFontAttribute), source: this));

            BaseControl.SetBinding(EntryContentViewBase.ControlEntryFontFamilyProperty, new Binding(nameof(ControlEntryFontFamily), source: this));

            BaseControl.SetBinding(EntryContentViewBase.ControlKeyboardTypeProperty, new Binding(nameof(ControlKeyboardType), source: this));

            BaseControl.SetBinding(EntryContentViewBase.ControlEntryImageIsVisibleProperty, new Binding(nameof(ControlEntryImageIsVisible), source: this));

            BaseControl.SetBinding(EntryContentViewBase.ControlEntryImageFillColorProperty, new Binding(nameof(ControlEntryImageFillColor), source: this));

            // ControlIsFocused also follows the target property's default mode, so whether focus
            // changes report back here is decided by that property, not by this binding.
            BaseControl.SetBinding(EntryContentViewBase.ControlIsFocusedProperty, new Binding(nameof(ControlIsFocused), source: this));
        }

        /// <summary>
        /// Sets the extended base control properties, DefaultControl, PELDAVIKPasswordControl
        /// </summary>
        private void SetExtendedBaseProperties(DefaultEntryContentViewBase ExtendedBaseControl)
        {
            // Only DefaultEntryControl and PELDAVIKPasswordControl are passed here, so the header,
            // footer, error and image properties below have no effect when another variant is
            // shown.
            ExtendedBaseControl.SetBinding(DefaultEntryContentViewBase.ControlErrorTextProperty, new Binding(nameof(ControlErrorText), source: this));

            ExtendedBaseControl.SetBinding(DefaultEntryContentViewBase.ControlErrorTextColorProperty, new Binding(nameof(ControlErrorTextColor), source: this));

            ExtendedBaseControl.SetBinding(DefaultEntryContentViewBase.ControlErrorTextFontSizeProperty, new Binding(nameof(ControlErrorTextFontSize), source: this));

            ExtendedBaseControl.SetBinding(DefaultEntryContentViewBase.ControlFooterColorProperty, new Binding(nameof(ControlFooterColor), source: this));

            ExtendedBaseControl.SetBinding(DefaultEntryContentViewBase.ControlFooterFontSizeProperty, new Binding(nameof(ControlFooterFontSize), source: this));

            ExtendedBaseControl.SetBinding(DefaultEntryContentViewBase.ControlFooterTextProperty, new Binding(nameof(ControlFooterText), source: this));

            ExtendedBaseControl.SetBinding(DefaultEntryContentViewBase.ControlHeaderFontSizeProperty, new Binding(nameof(ControlHeaderFontSize), source: this));

            ExtendedBaseControl.SetBinding(DefaultEntryContentViewBase.ControlHeaderTextProperty, new Binding(nameof(ControlHeaderText), source: this));

            ExtendedBaseControl.SetBinding(DefaultEntryContentViewBase.ControlHeaderTextColorProperty, new Binding(nameof(ControlHeaderTextColor), source: this));

            // ControlImagePosition is bound here alongside ControlEntryImagePosition from
            // SetBaseProperties, so these two variants receive both values.
            ExtendedBaseControl.SetBinding(DefaultEntryContentViewBase.ControlImagePositionProperty, new Binding(nameof(ControlImagePosition), source: this));

            ExtendedBaseControl.SetBinding(DefaultEntryContentViewBase.ControlImageSourceProperty, new Binding(nameof(ControlImageSource), source: this));

            ExtendedBaseControl.SetBinding(DefaultEntryContentViewBase.ControlHeaderFontAttributeProperty, new Binding(nameof(ControlHeaderFontAttribute), source: this));

            ExtendedBaseControl.SetBinding(DefaultEntryContentViewBase.ControlFooterFontAttributeProperty, new Binding(nameof(ControlFooterFontAttribute), source: this));

            ExtendedBaseControl.SetBinding(DefaultEntryContentViewBase.ControlErrorFontAttributeProperty, new Binding(nameof(ControlErrorFontAttribute), source: this));

            ExtendedBaseControl.SetBinding(DefaultEntryContentViewBase.ControlHeaderFontFamilyProperty, new Binding(nameof(ControlHeaderFontFamily), source: this));

            ExtendedBaseControl.SetBinding(DefaultEntryContentViewBase.ControlErrorFontFamilyProperty, new Binding(nameof(ControlErrorFontFamily), source: this));

            ExtendedBaseControl.SetBinding(DefaultEntryContentViewBase.ControlFooterFontFamilyProperty, new Binding(nameof(ControlFooterFontFamily), source: this));

            // Bound in addition to any variant-specific tapped command. For the default variant
            // that means DefaultEntryImageTappedCommand as well.
            ExtendedBaseControl.SetBinding(DefaultEntryContentViewBase.ControlImageTappedCommandProperty, new Binding(nameof(ControlImageTappedCommand), source: this));

            // Image height and width requests are bound separately from StepperIconHeight and
            // StepperIconWidth, which go only to the stepper.
            ExtendedBaseControl.SetBinding(DefaultEntryContentViewBase.ControlImageHeightRequestProperty, new Binding(nameof(ControlImageHeightRequest), source: this));

            ExtendedBaseControl.SetBinding(DefaultEntryContentViewBase.ControlImageWidthRequestProperty, new Binding(nameof(ControlImageWidthRequest), source: this));

            // ControlImageFillColor is separate from ControlEntryImageFillColor in the base set,
            // and both reach the default and password variants.
            ExtendedBaseControl.SetBinding(DefaultEntryContentViewBase.ControlImageFillColorProperty, new Binding(nameof(ControlImageFillColor), source: this));
        }
    }
}
