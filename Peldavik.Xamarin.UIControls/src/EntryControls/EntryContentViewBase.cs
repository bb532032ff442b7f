/*
 * Declares the bindable settings shared by the entry variants. None of them has a change callback;
 * each value is only stored until the XAML or code that reads it uses it.
 */
using System.Windows.Input;
using Peldavik.Xamarin.UIControls.ContentViewBase;
using Peldavik.Xamarin.UIControls.Enums;
using Xamarin.Forms;

namespace Peldavik.Xamarin.UIControls.EntryControls
{
    /// <summary>
    /// The bindable entry settings that every entry variant and PELDAVIKEntryControl share:
    /// each Control* property is read by the variant's XAML or code.
    /// </summary>
    public class EntryContentViewBase : BaseControlContentView
    {
        /// <summary>
        /// Defaults to EntryControlTypeEnum.Default.
        /// </summary>
        public static readonly BindableProperty ControlTypeProperty = BindableProperty.Create(nameof(ControlType), typeof(EntryControlTypeEnum), typeof(EntryContentViewBase), EntryControlTypeEnum.Default);

        public EntryControlTypeEnum ControlType
        {
            get => (EntryControlTypeEnum)GetValue(ControlTypeProperty);
            set => SetValue(ControlTypeProperty, value);
        }

        /// <summary>
        /// This is the only property here that binds two-way by default, so text typed into the
        /// entry flows back to the bound source without Mode=TwoWay. Every other property binds
        /// one-way unless the binding says otherwise.
        /// </summary>
        public static readonly BindableProperty ControlEntryTextProperty = BindableProperty.Create(nameof(ControlEntryText), typeof(string), typeof(EntryContentViewBase), null, BindingMode.TwoWay);

        public string ControlEntryText
        {
            get => (string)GetValue(ControlEntryTextProperty);
            set => SetValue(ControlEntryTextProperty, value);
        }

        /// <summary>
        /// Defaults to start alignment, which is left in left-to-right layouts.
        /// </summary>
        public static readonly BindableProperty ControlEntryHorizontalTextAlignmentProperty = BindableProperty.Create(nameof(ControlEntryHorizontalTextAlignment), typeof(TextAlignment), typeof(EntryContentViewBase), TextAlignment.Start);

        public TextAlignment ControlEntryHorizontalTextAlignment
        {
            get => (TextAlignment)GetValue(ControlEntryHorizontalTextAlignmentProperty);
            set => SetValue(ControlEntryHorizontalTextAlignmentProperty, value);
        }

        /// <summary>
        /// Black text by default, independent of the theme.
        /// </summary>
        public static readonly BindableProperty ControlEntryTextColorProperty = BindableProperty.Create(nameof(ControlEntryTextColor), typeof(Color), typeof(EntryContentViewBase), Color.Black);

        public Color ControlEntryTextColor
        {
            get => (Color)GetValue(ControlEntryTextColorProperty);
            set => SetValue(ControlEntryTextColorProperty, value);
        }

        /// <summary>
        /// Color.Default leaves the background to the platform's own entry style.
        /// </summary>
        public static readonly BindableProperty ControlEntryBackgroundColorProperty = BindableProperty.Create(nameof(ControlEntryBackgroundColor), typeof(Color), typeof(EntryContentViewBase), Color.Default);

        public Color ControlEntryBackgroundColor
        {
            get => (Color)GetValue(ControlEntryBackgroundColorProperty);
            set => SetValue(ControlEntryBackgroundColorProperty, value);
        }

        /// <summary>
        /// Black border by default. This and the width and radius below match the defaults of
        /// PELDAVIKEntry's own border properties.
        /// </summary>
        public static readonly BindableProperty ControlEntryBorderColorProperty = BindableProperty.Create(nameof(ControlEntryBorderColor), typeof(Color), typeof(EntryContentViewBase), Color.Black);

        public Color ControlEntryBorderColor
        {
            get => (Color)GetValue(ControlEntryBorderColorProperty);
            set => SetValue(ControlEntryBorderColorProperty, value);
        }

        /// <summary>
        /// Border width is a whole number, and the default of 1 gives a one-unit line.
        /// </summary>
        public static readonly BindableProperty ControlEntryBorderWidthProperty = BindableProperty.Create(nameof(ControlEntryBorderWidth), typeof(int), typeof(EntryContentViewBase), 1);

        public int ControlEntryBorderWidth
        {
            get => (int)GetValue(ControlEntryBorderWidthProperty);
            set => SetValue(ControlEntryBorderWidthProperty, value);
        }

        /// <summary>
        /// A default of 0 gives square corners.
        /// </summary>
        public static readonly BindableProperty ControlEntryCornerRadiusProperty = BindableProperty.Create(nameof(ControlEntryCornerRadius), typeof(int), typeof(EntryContentViewBase), 0);

        public int ControlEntryCornerRadius
        {
            get => (int)GetValue(ControlEntryCornerRadiusProperty);
            set => SetValue(ControlEntryCornerRadiusProperty, value);
        }

        /// <summary>
        /// The default is written as the double 16.0 because BindableProperty.Create rejects a
        /// default whose type does not match the declared type.
        /// </summary>
        public static readonly BindableProperty ControlEntryFontSizeProperty = BindableProperty.Create(nameof(ControlEntryFontSize), typeof(double), typeof(EntryContentViewBase), 16.0);

        public double ControlEntryFontSize
        {
            get => (double)GetValue(ControlEntryFontSizeProperty);
            set => SetValue(ControlEntryFontSizeProperty, value);
        }

        /// <summary>
        /// Null leaves the platform's default font in place.
        /// </summary>
        public static readonly BindableProperty ControlEntryFontFamilyProperty = BindableProperty.Create(nameof(ControlEntryFontFamily), typeof(string), typeof(EntryContentViewBase), null);

        public string ControlEntryFontFamily
        {
            get => (string)GetValue(ControlEntryFontFamilyProperty);
            set => SetValue(ControlEntryFontFamilyProperty, value);
        }

        /// <summary>
        /// FontAttributes.None means neither bold nor italic.
        /// </summary>
        public static readonly BindableProperty ControlEntryFontAttributeProperty = BindableProperty.Create(nameof(ControlEntryFontAttribute), typeof(FontAttributes), typeof(EntryContentViewBase), FontAttributes.None);

        public FontAttributes ControlEntryFontAttribute
        {
            get => (FontAttributes)GetValue(ControlEntryFontAttributeProperty);
            set => SetValue(ControlEntryFontAttributeProperty, value);
        }

        /// <summary>
        /// With no placeholder there is no hint text when the entry is empty.
        /// </summary>
        public static readonly BindableProperty ControlPlaceholderProperty = BindableProperty.Create(nameof(ControlPlaceholder), typeof(string), typeof(EntryContentViewBase), null);

        public string ControlPlaceholder
        {
            get => (string)GetValue(ControlPlaceholderProperty);
            set => SetValue(ControlPlaceholderProperty, value);
        }

        /// <summary>
        /// Gray placeholder by default, set apart from the black default text.
        /// </summary>
        public static readonly BindableProperty ControlPlaceholderColorProperty = BindableProperty.Create(nameof(ControlPlaceholderColor), typeof(Color), typeof(EntryContentViewBase), Color.Gray);

        public Color ControlPlaceholderColor
        {
            get => (Color)GetValue(ControlPlaceholderColorProperty);
            set => SetValue(ControlPlaceholderColorProperty, value);
        }

        /// <summary>
        /// The icon sits at the end by default. PELDAVIKEntry uses the same default for
        /// EntryImagePosition, which it uses to pad the text away from the icon.
        /// </summary>
        public static readonly BindableProperty ControlEntryImagePositionProperty = BindableProperty.Create(nameof(ControlEntryImagePosition), typeof(ElementPositionEnum), typeof(EntryContentViewBase), ElementPositionEnum.End);

        public ElementPositionEnum ControlEntryImagePosition
        {
            get => (ElementPositionEnum)GetValue(ControlEntryImagePositionProperty);
            set => SetValue(ControlEntryImagePositionProperty, value);
        }

        /// <summary>
        /// The icon is visible by default, so it has to be turned off on purpose.
        /// </summary>
        public static readonly BindableProperty ControlEntryImageIsVisibleProperty = BindableProperty.Create(nameof(ControlEntryImageIsVisible), typeof(bool), typeof(EntryContentViewBase), true);

        public bool ControlEntryImageIsVisible
        {
            get => (bool)GetValue(ControlEntryImageIsVisibleProperty);
            set => SetValue(ControlEntryImageIsVisibleProperty, value);
        }

        /// <summary>
        /// Black icon fill by default, the same as the default text colour.
        /// </summary>
        public static readonly BindableProperty ControlEntryImageFillColorProperty = BindableProperty.Create(nameof(ControlEntryImageFillColor), typeof(Color), typeof(EntryContentViewBase), Color.Black);

        public Color ControlEntryImageFillColor
        {
            get => (Color)GetValue(ControlEntryImageFillColorProperty);
            set => SetValue(ControlEntryImageFillColorProperty, value);
        }

        /// <summary>
        /// All four command properties below default to null, so no command runs until one is
        /// bound.
        /// </summary>
        public static readonly BindableProperty ControlEntryFocusedCommandProperty = BindableProperty.Create(nameof(ControlEntryFocusedCommand), typeof(ICommand), typeof(EntryContentViewBase), null);

        public ICommand ControlEntryFocusedCommand
        {
            get => (ICommand)GetValue(ControlEntryFocusedCommandProperty);
            set => SetValue(ControlEntryFocusedCommandProperty, value);
        }

        /// <summary>
        /// Null by default, like the focus command above.
        /// </summary>
        public static readonly BindableProperty ControlEntryUnfocusedCommandProperty = BindableProperty.Create(nameof(ControlEntryUnfocusedCommand), typeof(ICommand), typeof(EntryContentViewBase), null);

        public ICommand ControlEntryUnfocusedCommand
        {
            get => (ICommand)GetValue(ControlEntryUnfocusedCommandProperty);
            set => SetValue(ControlEntryUnfocusedCommandProperty, value);
        }

        /// <summary>
        /// Null by default; nothing runs on text changes until a command is bound.
        /// </summary>
        public static readonly BindableProperty ControlEntryTextChangedCommandProperty = BindableProperty.Create(nameof(ControlEntryTextChangedCommand), typeof(ICommand), typeof(EntryContentViewBase), null);

        public ICommand ControlEntryTextChangedCommand
        {
            get => (ICommand)GetValue(ControlEntryTextChangedCommandProperty);
            set => SetValue(ControlEntryTextChangedCommandProperty, value);
        }

        /// <summary>
        /// Null by default; nothing runs on completion until a command is bound.
        /// </summary>
        public static readonly BindableProperty ControlEntryTextCompletedCommandProperty = BindableProperty.Create(nameof(ControlEntryTextCompletedCommand), typeof(ICommand), typeof(EntryContentViewBase), null);

        public ICommand ControlEntryTextCompletedCommand
        {
            get => (ICommand)GetValue(ControlEntryTextCompletedCommandProperty);
            set => SetValue(ControlEntryTextCompletedCommandProperty, value);
        }

        /// <summary>
        /// The standard keyboard unless a variant asks for another.
        /// </summary>
        public static readonly BindableProperty ControlKeyboardTypeProperty = BindableProperty.Create(nameof(ControlKeyboardType), typeof(Keyboard), typeof(EntryContentViewBase), Keyboard.Default);

        public Keyboard ControlKeyboardType
        {
            get => (Keyboard)GetValue(ControlKeyboardTypeProperty);
            set => SetValue(ControlKeyboardTypeProperty, value);
        }

        /// <summary>
        /// The return key shows Done by default, the same default as
        /// PELDAVIKEntry.KeyboardActionType.
        /// </summary>
        public static readonly BindableProperty ControlKeyboardActionTypeProperty = BindableProperty.Create(nameof(ControlKeyboardActionType), typeof(KeyboardReturnMessageEnum), typeof(EntryContentViewBase), KeyboardReturnMessageEnum.Done);

        public KeyboardReturnMessageEnum ControlKeyboardActionType
        {
            get => (KeyboardReturnMessageEnum)GetValue(ControlKeyboardActionTypeProperty);
            set => SetValue(ControlKeyboardActionTypeProperty, value);
        }

        /// <summary>
        /// Starts as false. Because it binds one-way by default, a value set by the control reaches
        /// a bound source only if that binding is made two-way.
        /// </summary>
        public static readonly BindableProperty ControlIsFocusedProperty = BindableProperty.Create(nameof(ControlIsFocused), typeof(bool), typeof(EntryContentViewBase), false);

        public bool ControlIsFocused
        {
            get => (bool)GetValue(ControlIsFocusedProperty);
            set => SetValue(ControlIsFocusedProperty, value);
        }

    }
}
