/*
 * Declares the bindable properties that the button variants share, with their defaults, and two
 * helpers for them: one opens the embedded fallback animation as a stream, and one maps a shape
 * and height to a frame corner radius.
 */
using System.IO;
using LorleVo.AnimationConstants;
using LorleVo.Enums;
using LorleVo.Theme;
using Xamarin.Forms;

namespace LorleVo.Components.ButtonControl
{
    /// <summary>
    /// What the Filled, Outline and Text buttons share. Each reacts to these properties by name in
    /// its own OnPropertyChanged; TextColor and IconFillColor left at Color.Default take the theme's.
    /// </summary>
    public class ButtonBaseComponent : BaseView
    {
        /// <summary>
        /// Two-way by default, so a binding on Text also carries changes made by the control back
        /// to its source; the default is an empty string, not null.
        /// </summary>
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(ButtonBaseComponent), string.Empty, BindingMode.TwoWay);
        public static readonly BindableProperty FontSizeProperty = BindableProperty.Create(nameof(FontSize), typeof(double), typeof(ButtonBaseComponent), 14d);
        public static readonly BindableProperty TextColorProperty = BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(ButtonBaseComponent), Color.Default);
        public static readonly BindableProperty IconFillColorProperty = BindableProperty.Create(nameof(IconFillColor), typeof(Color), typeof(ButtonBaseComponent), Color.Default);
        public static readonly BindableProperty IsAllCapsProperty = BindableProperty.Create(nameof(IsAllCaps), typeof(bool), typeof(ButtonBaseComponent), false);
        public static readonly BindableProperty FillOptionsProperty = BindableProperty.Create(nameof(FillOptions), typeof(FillOptions), typeof(ButtonBaseComponent), FillOptions.WrapContent);
        public static readonly BindableProperty IconPositionProperty = BindableProperty.Create(nameof(IconPosition), typeof(Position), typeof(ButtonBaseComponent), Position.None);
        public static readonly BindableProperty IsCardProperty = BindableProperty.Create(nameof(IsCard), typeof(bool), typeof(ButtonBaseComponent), false);
        /// <summary>
        /// The default is read from the theme once, when the static field is set up on first use of
        /// the type; a later change to BaseControl.BaseTheme does not change this default.
        /// </summary>
        public static readonly BindableProperty ColorProperty = BindableProperty.Create(nameof(Color), typeof(Color), typeof(ButtonBaseComponent), Color.FromHex(BaseControl.BaseTheme[ThemeColorName.ButtonColor]));

        /// <summary>
        /// Each wrapper reads and writes through its BindableProperty, so bindings, styles and
        /// property-changed handlers see the same value as code that uses the property.
        /// </summary>
        public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value); }
        public double FontSize { get => (double)GetValue(FontSizeProperty); set => SetValue(FontSizeProperty, value); }
        public Color TextColor { get => (Color)GetValue(TextColorProperty); set => SetValue(TextColorProperty, value); }
        public Color IconFillColor { get => (Color)GetValue(IconFillColorProperty); set => SetValue(IconFillColorProperty, value); }
        public bool IsAllCaps { get => (bool)GetValue(IsAllCapsProperty); set => SetValue(IsAllCapsProperty, value); }
        public FillOptions FillOptions { get => (FillOptions)GetValue(FillOptionsProperty); set => SetValue(FillOptionsProperty, value); }
        public Position IconPosition { get => (Position)GetValue(IconPositionProperty); set => SetValue(IconPositionProperty, value); }
        public bool IsCard { get => (bool)GetValue(IsCardProperty); set => SetValue(IsCardProperty, value); }
        public Color Color { get => (Color)GetValue(ColorProperty); set => SetValue(ColorProperty, value); }

        /// <summary>
        /// The card animation, a Lottie JSON embedded in this assembly.
        /// </summary>
        protected Stream GetStreamFromFile()
        {
            // The resource name comes from the format constant with the fallback animation name
            // filled in, so every button opens the same resource.
            var name = string.Format(AnimationValueConstants.BaseFileNameFormat, AnimationValueConstants.FallbackAnimation);
            // GetManifestResourceStream returns null when no resource has that name, and the
            // caller owns the returned stream and should dispose it.
            return typeof(ButtonBaseComponent).Assembly.GetManifestResourceStream(name);
        }

        /// <summary>
        /// The corner radius of a button frame of this height: Rectangle has square corners,
        /// Stadium and Circle round ends, the others 8.
        /// </summary>
        protected static float CornerRadiusFor(ButtonShape shape, double height) =>
            shape == ButtonShape.Rectangle ? 0 : (shape == ButtonShape.Stadium || shape == ButtonShape.Circle ? (float)(height / 2) : 8);
    }
}
