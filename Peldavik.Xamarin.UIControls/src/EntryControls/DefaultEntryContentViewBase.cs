/*
 * Declares the bindable properties an entry control uses to describe a header label, a footer
 * label, an error label and an optional image beside the input, and exposes each one through a CLR
 * property. Every wrapper is a plain GetValue or SetValue on its static BindableProperty. A value
 * set in code, through a binding or by a style therefore lands in the same per-instance store and
 * raises the usual change notification. The class only stores these values; nothing in it builds,
 * measures or lays out the labels or the image.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;
using Peldavik.Xamarin.UIControls.Enums;

namespace Peldavik.Xamarin.UIControls.EntryControls
{
    /// <summary>
    /// Adds only bindable state to EntryContentViewBase: it declares no constructor and overrides
    /// nothing, so whatever renders the header, footer, error text and image must read these
    /// properties itself.
    /// </summary>
    public class DefaultEntryContentViewBase : EntryContentViewBase
    {
        /// <summary>
        /// Header text defaults to the explicit Color.Black, whereas the footer and error colours
        /// default to Color.Default, which Xamarin.Forms treats as "use the platform's own colour".
        /// </summary>
        public static readonly BindableProperty ControlHeaderTextColorProperty = BindableProperty.Create(nameof(ControlHeaderTextColor), typeof(Color), typeof(DefaultEntryContentViewBase), Color.Black);
        /// <summary>
        /// The header, footer and error texts default to null rather than empty, so any code
        /// reading them has to cope with null.
        /// </summary>
        public static readonly BindableProperty ControlHeaderTextProperty = BindableProperty.Create(nameof(ControlHeaderText), typeof(string), typeof(DefaultEntryContentViewBase), null);
        public static readonly BindableProperty ControlFooterTextProperty = BindableProperty.Create(nameof(ControlFooterText), typeof(string), typeof(DefaultEntryContentViewBase), null);
        public static readonly BindableProperty ControlFooterColorProperty = BindableProperty.Create(nameof(ControlFooterColor), typeof(Color), typeof(DefaultEntryContentViewBase), Color.Default);
        public static readonly BindableProperty ControlErrorTextProperty = BindableProperty.Create(nameof(ControlErrorText), typeof(string), typeof(DefaultEntryContentViewBase), null);
        public static readonly BindableProperty ControlErrorTextColorProperty = BindableProperty.Create(nameof(ControlErrorTextColor), typeof(Color), typeof(DefaultEntryContentViewBase), Color.Default);

        // Embedded control size
        public static readonly BindableProperty ControlHeaderFontSizeProperty = BindableProperty.Create(nameof(ControlHeaderFontSize), typeof(double), typeof(DefaultEntryContentViewBase), 16.0);
        /// <summary>
        /// Footer and error sizes share the header's 16.0 default; the literal must be a double,
        /// because BindableProperty.Create rejects a default whose type does not match the declared
        /// double.
        /// </summary>
        public static readonly BindableProperty ControlFooterFontSizeProperty = BindableProperty.Create(nameof(ControlFooterFontSize), typeof(double), typeof(DefaultEntryContentViewBase), 16.0);
        public static readonly BindableProperty ControlErrorTextFontSizeProperty = BindableProperty.Create(nameof(ControlErrorTextFontSize), typeof(double), typeof(DefaultEntryContentViewBase), 16.0);
        /// <summary>
        /// Image height and width default to 40.0 each and are independent, so setting only one
        /// leaves the other at 40.0.
        /// </summary>
        public static readonly BindableProperty ControlImageHeightRequestProperty = BindableProperty.Create(nameof(ControlImageHeightRequest), typeof(double), typeof(DefaultEntryContentViewBase), 40.0);
        public static readonly BindableProperty ControlImageWidthRequestProperty = BindableProperty.Create(nameof(ControlImageWidthRequest), typeof(double), typeof(DefaultEntryContentViewBase), 40.0);

        // Embedded control style
        public static readonly BindableProperty ControlImagePositionProperty = BindableProperty.Create(nameof(ControlImagePosition), typeof(ElementPositionEnum), typeof(DefaultEntryContentViewBase), ElementPositionEnum.None, BindingMode.TwoWay, propertyChanged: ImageChanged);

        /// <summary>
        /// Change callback for ControlImagePosition. BindableProperty calls it only after the
        /// stored value actually changes, and all it does is write the new value to the console; it
        /// touches no layout and no other property.
        /// </summary>
        private static void ImageChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // newValue arrives as object, so the console shows the enum member name, for example
            // None for the default.
            Console.WriteLine(newValue);
        }

        /// <summary>
        /// The image source is kept as a plain string, not an ImageSource, with an empty default;
        /// turning it into an image is left to whatever reads it.
        /// </summary>
        public static readonly BindableProperty ControlImageSourceProperty = BindableProperty.Create(nameof(ControlImageSource), typeof(string), typeof(DefaultEntryContentViewBase), string.Empty);
        /// <summary>
        /// default(FontAttributes) is FontAttributes.None, so header, footer and error text start
        /// neither bold nor italic.
        /// </summary>
        public static readonly BindableProperty ControlHeaderFontAttributeProperty = BindableProperty.Create(nameof(ControlHeaderFontAttribute), typeof(FontAttributes), typeof(DefaultEntryContentViewBase), default(FontAttributes));
        public static readonly BindableProperty ControlFooterFontAttributeProperty = BindableProperty.Create(nameof(ControlFooterFontAttribute), typeof(FontAttributes), typeof(DefaultEntryContentViewBase), default(FontAttributes));
        public static readonly BindableProperty ControlErrorFontAttributeProperty = BindableProperty.Create(nameof(ControlErrorFontAttribute), typeof(FontAttributes), typeof(DefaultEntryContentViewBase), default(FontAttributes));
        /// <summary>
        /// All three font families default to string.Empty rather than null.
        /// </summary>
        public static readonly BindableProperty ControlHeaderFontFamilyProperty = BindableProperty.Create(nameof(ControlHeaderFontFamily), typeof(string), typeof(DefaultEntryContentViewBase), string.Empty);
        public static readonly BindableProperty ControlFooterFontFamilyProperty = BindableProperty.Create(nameof(ControlFooterFontFamily), typeof(string), typeof(DefaultEntryContentViewBase), string.Empty);
        public static readonly BindableProperty ControlErrorFontFamilyProperty = BindableProperty.Create(nameof(ControlErrorFontFamily), typeof(string), typeof(DefaultEntryContentViewBase), string.Empty);
        /// <summary>
        /// Command for a tap on the image, null by default; this class attaches no gesture, so
        /// running it is up to the code that builds the image.
        /// </summary>
        public static readonly BindableProperty ControlImageTappedCommandProperty = BindableProperty.Create(nameof(ControlImageTappedCommand), typeof(ICommand), typeof(EntryContentViewBase), null);
        /// <summary>
        /// The image fill colour defaults to Color.Black, the same explicit default as the header
        /// text colour.
        /// </summary>
        public static readonly BindableProperty ControlImageFillColorProperty = BindableProperty.Create(nameof(ControlImageFillColor), typeof(Color), typeof(DefaultEntryContentViewBase), Color.Black);

        /// <summary>
        /// Like every wrapper below, the getter casts whatever the BindableProperty holds and the
        /// setter stores through SetValue. Bindings and styles aimed at
        /// ControlHeaderTextColorProperty therefore see the same value as code using this property.
        /// </summary>
        public Color ControlHeaderTextColor
        {
            get { return (Color)GetValue(ControlHeaderTextColorProperty); }
            set { SetValue(ControlHeaderTextColorProperty, value); }
        }

        public string ControlHeaderText
        {
            get { return (string)GetValue(ControlHeaderTextProperty); }
            set { SetValue(ControlHeaderTextProperty, value); }
        }

        public string ControlFooterText
        {
            get { return (string)GetValue(ControlFooterTextProperty); }
            set { SetValue(ControlFooterTextProperty, value); }
        }

        public Color ControlFooterColor
        {
            get { return (Color)GetValue(ControlFooterColorProperty); }
            set { SetValue(ControlFooterColorProperty, value); }
        }

        public string ControlErrorText
        {
            get { return (string)GetValue(ControlErrorTextProperty); }
            set { SetValue(ControlErrorTextProperty, value); }
        }

        public Color ControlErrorTextColor
        {
            get { return (Color)GetValue(ControlErrorTextColorProperty); }
            set { SetValue(ControlErrorTextColorProperty, value); }
        }

        public double ControlHeaderFontSize
        {
            get { return (double)GetValue(ControlHeaderFontSizeProperty); }
            set { SetValue(ControlHeaderFontSizeProperty, value); }
        }

        public double ControlFooterFontSize
        {
            get { return (double)GetValue(ControlFooterFontSizeProperty); }
            set { SetValue(ControlFooterFontSizeProperty, value); }
        }

        public double ControlErrorTextFontSize
        {
            get { return (double)GetValue(ControlErrorTextFontSizeProperty); }
            set { SetValue(ControlErrorTextFontSizeProperty, value); }
        }

        public double ControlImageHeightRequest
        {
            get { return (double)GetValue(ControlImageHeightRequestProperty); }
            set { SetValue(ControlImageHeightRequestProperty, value); }
        }

        public double ControlImageWidthRequest
        {
            get { return (double)GetValue(ControlImageWidthRequestProperty); }
            set { SetValue(ControlImageWidthRequestProperty, value); }
        }

        /// <summary>
        /// Setting a different value here fires ImageChanged. Because the property is TwoWay by
        /// default, a binding on it also pushes changes made here back to its source.
        /// </summary>
        public ElementPositionEnum ControlImagePosition
        {
            get { return (ElementPositionEnum)GetValue(ControlImagePositionProperty); }
            set { SetValue(ControlImagePositionProperty, value); }
        }

        /// <summary>
        /// Returns the empty default until a source string is set or bound.
        /// </summary>
        public string ControlImageSource
        {
            get { return (string)GetValue(ControlImageSourceProperty); }
            set { SetValue(ControlImageSourceProperty, value); }
        }

        public FontAttributes ControlHeaderFontAttribute
        {
            get { return (FontAttributes)GetValue(ControlHeaderFontAttributeProperty); }
            set { SetValue(ControlHeaderFontAttributeProperty, value); }
        }

        public FontAttributes ControlFooterFontAttribute
        {
            get { return (FontAttributes)GetValue(ControlFooterFontAttributeProperty); }
            set { SetValue(ControlFooterFontAttributeProperty, value); }
        }

        public FontAttributes ControlErrorFontAttribute
        {
            get { return (FontAttributes)GetValue(ControlErrorFontAttributeProperty); }
            set { SetValue(ControlErrorFontAttributeProperty, value); }
        }

        public string ControlHeaderFontFamily
        {
            get { return (string)GetValue(ControlHeaderFontFamilyProperty); }
            set { SetValue(ControlHeaderFontFamilyProperty, value); }
        }

        public string ControlFooterFontFamily
        {
            get { return (string)GetValue(ControlFooterFontFamilyProperty); }
            set { SetValue(ControlFooterFontFamilyProperty, value); }
        }

        public string ControlErrorFontFamily
        {
            get { return (string)GetValue(ControlErrorFontFamilyProperty); }
            set { SetValue(ControlErrorFontFamilyProperty, value); }
        }
        /// <summary>
        /// Returns null until a command is assigned or bound.
        /// </summary>
        public ICommand ControlImageTappedCommand
        {
            get { return (ICommand)GetValue(ControlImageTappedCommandProperty); }
            set { SetValue(ControlImageTappedCommandProperty, value); }
        }

        /// <summary>
        /// Stored colour only; nothing in this class applies it to an image.
        /// </summary>
        public Color ControlImageFillColor
        {
            get { return (Color)GetValue(ControlImageFillColorProperty); }
            set { SetValue(ControlImageFillColorProperty, value); }
        }
    }
}
