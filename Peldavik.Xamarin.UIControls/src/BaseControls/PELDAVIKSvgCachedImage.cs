/*
 * SVG image control that recolors its drawing through text replacement. The constructor, and every
 * later change to ImageColor, rebuilds ReplaceStringMap so that the black fill attribute in the
 * SVG source is swapped for the chosen color in hex.
 */
using FFImageLoading.Svg.Forms;
using System.Collections.Generic;

using Xamarin.Forms;

namespace Peldavik.Xamarin.UIControls.BaseControls
{
    public class PELDAVIKSvgCachedImage : SvgCachedImage
    {
        /// <summary>
        /// Only this exact attribute text is matched; fills with other colors, other spacing or
        /// other quoting are left as they are.
        /// </summary>
        public const string DefaultFillColor = @"fill=""#000000""";
        public const string FillColor        = @"fill=""{0}""";

        public PELDAVIKSvgCachedImage()
        {
            // Builds the map up front so that the default color applies even if ImageColor is
            // never set.
            SetColor();
        }

        public static readonly BindableProperty ImageColorProperty =
                    BindableProperty.Create(nameof(ImageColor), typeof(Color), typeof(ContentView), Color.Black, BindingMode.OneWay);

        public Color ImageColor
        {
            get => (Color)GetValue(ImageColorProperty);
            set => SetValue(ImageColorProperty, value);
        }

        protected override void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            if (propertyName == nameof(ImageColor))
            {
                SetColor();
            }
        }

        /// <summary>
        /// Color.ToHex puts alpha first, so Red produces fill="#FFFF0000", and a new dictionary
        /// replaces the old map each time.
        /// </summary>
        private void SetColor() => ReplaceStringMap = new Dictionary<string, string>
        {
            { DefaultFillColor, string.Format(FillColor, ImageColor.ToHex()) }
        };
    }
}
