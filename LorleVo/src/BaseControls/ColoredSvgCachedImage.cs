using System.Collections.Generic;
using System.Runtime.CompilerServices;
using FFImageLoading.Svg.Forms;
using Xamarin.Forms;

namespace LorleVo.BaseControls
{
    /// <summary>
    /// This class is needed in place of SVGCachedImage so as to override the hardcoded color
    /// Also concerned deveoper can use instance(ImageColorProperty) to change icon colors from xaml file.
    /// </summary>
    public class ColoredSvgCachedImage : SvgCachedImage
    {
        /// <summary>
        /// Only fills written exactly as fill="#000000" are replaced; other spellings of black and
        /// other colours stay as they are.
        /// </summary>
        public const string DefaultFillColor = "fill=\"#000000\"";
        public const string FillColor = "fill=\"{0}\"";

        public ColoredSvgCachedImage()
        {
            // Runs at construction so that icons are recoloured with the default black even when
            // ImageColor is never set.
            SetColor();
        }

        public static readonly BindableProperty ImageColorProperty =
            BindableProperty.Create(nameof(ImageColor),
                typeof(Color),
                typeof(ContentView),
                Color.Black,
                BindingMode.TwoWay);

        public Color ImageColor
        {
            get => (Color)GetValue(ImageColorProperty);
            set => SetValue(ImageColorProperty, value);
        }

        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            if (propertyName == nameof(ImageColor))
            {
                SetColor();
            }
        }

        private void SetColor()
        {
            var replaceStringMap = new Dictionary<string, string>
            {
               { DefaultFillColor, string.Format(FillColor, ImageColor.ToHex()) }
            };
            // A new dictionary is assigned on every colour change instead of the existing one
            // being edited.
            ReplaceStringMap = replaceStringMap;
        }
    }
}
