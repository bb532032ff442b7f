/*
 * A frame-based badge that shows either a small image or a centred text label, rebuilt from its
 * bindable properties. Most properties register the shared change callback, so setting any of them
 * runs UpdateBadgeProperties. That method replaces the inner view and reapplies padding, colours,
 * font, visibility and shadow. The constructor installs a ContentView holder before the first
 * update, and the update does nothing without that holder. Corner rounding is handled separately:
 * it is recomputed on every size allocation from the height, so the badge reads as a pill or
 * circle.
 */
using LorleVo.Enums;
using Xamarin.Forms;


namespace LorleVo.Components
{
    public class BadgeView : Frame
    {
        /// <summary>
        /// Every registration that passes BadgePropertyChanged rebuilds the badge whenever its
        /// value changes. TwoWay binding lets a bound source receive values set on the control
        /// itself.
        /// </summary>
        public static readonly BindableProperty BadgeTextProperty = BindableProperty.Create("BadgeText", typeof(string), typeof(BadgeView), null, BindingMode.TwoWay, null, BadgePropertyChanged);

        public static readonly BindableProperty BadgeTypeProperty = BindableProperty.Create("BadgeType", typeof(BadgeType), typeof(BadgeView), null, BindingMode.TwoWay, null, BadgePropertyChanged);

        public static readonly BindableProperty BadgeImageProperty = BindableProperty.Create("BadgeImagePath", typeof(string), typeof(BadgeView), null, BindingMode.TwoWay, null, BadgePropertyChanged);

        public static readonly BindableProperty BadgeIconProperty = BindableProperty.Create("BadgeIcon", typeof(BadgeIconImageType), typeof(BadgeView), null, BindingMode.TwoWay, null, BadgePropertyChanged);

        public static readonly BindableProperty BadgeTextColorProperty = BindableProperty.Create("BadgeTextColor", typeof(Color), typeof(BadgeView), Color.White, BindingMode.TwoWay, null, BadgePropertyChanged);

        public static readonly BindableProperty BadgeFontAttributesProperty = BindableProperty.Create("BadgeFontAttributes", typeof(FontAttributes), typeof(BadgeView), FontAttributes.Bold, BindingMode.TwoWay, null, BadgePropertyChanged);

        public static readonly BindableProperty BadgeFontFamilyProperty = BindableProperty.Create("BadgeFontFamily", typeof(string), typeof(BadgeView), Font.Default.FontFamily, BindingMode.TwoWay, null, BadgePropertyChanged);

        /// <summary>
        /// The default is 8. In the update, a size of zero or less falls back to the label's own
        /// default size.
        /// </summary>
        public static readonly BindableProperty BadgeFontSizeProperty = BindableProperty.Create("BadgeFontSizeProperty", typeof(double), typeof(BadgeView), 8d, BindingMode.TwoWay, null, BadgePropertyChanged);

        public static readonly BindableProperty BadgeHasShadowProperty = BindableProperty.Create("BadgeHasShadow", typeof(bool), typeof(BadgeView), false, BindingMode.TwoWay, null, BadgePropertyChanged);

        /// <summary>
        /// The resource URI is built once at type initialization. The assembly full name is escaped
        /// so that it can sit inside the URI query. HidePasswordImageSourceProperty has no change
        /// callback, so changing it does not rebuild the badge.
        /// </summary>
        private static string defaultHidePasswordValue = $"resource://LorleVo.Images.HidePass.svg?assembly={System.Uri.EscapeUriString(typeof(BadgeView).Assembly.FullName)}";
        public static readonly BindableProperty HidePasswordImageSourceProperty = BindableProperty.Create("HidePasswordImageSource", typeof(string), typeof(BadgeView), defaultHidePasswordValue, BindingMode.TwoWay);

        /// <summary>
        /// The default sources are embedded-resource URIs into this assembly. They are used only
        /// when BadgeIcon is Busy or Available.
        /// </summary>
        public static readonly BindableProperty BusyIconProperty = BindableProperty.Create(nameof(BusyIcon), typeof(string), typeof(BadgeView), $"resource://LorleVo.Images.correct_icon.png?assembly={System.Uri.EscapeUriString(typeof(BadgeView).Assembly.FullName)}", BindingMode.TwoWay, null, BadgePropertyChanged);

        public static readonly BindableProperty AvailableIconProperty = BindableProperty.Create(nameof(BusyIcon), typeof(string), typeof(BadgeView), $"resource://LorleVo.Images.available_icon.png?assembly={System.Uri.EscapeUriString(typeof(BadgeView).Assembly.FullName)}", BindingMode.TwoWay, null, BadgePropertyChanged);

        public string BadgeText
        {
            get => (string)GetValue(BadgeTextProperty);
            set => SetValue(BadgeTextProperty, value);
        }

        public BadgeType BadgeType
        {
            get => (BadgeType)GetValue(BadgeTypeProperty);
            set => SetValue(BadgeTypeProperty, value);
        }

        public string BadgeImagePath
        {
            get => (string)GetValue(BadgeImageProperty);
            set => SetValue(BadgeImageProperty, value);
        }

        public BadgeIconImageType BadgeIcon
        {
            get => (BadgeIconImageType)GetValue(BadgeIconProperty);
            set => SetValue(BadgeIconProperty, value);
        }

        public Color BadgeTextColor
        {
            get => (Color)GetValue(BadgeTextColorProperty);
            set => SetValue(BadgeTextColorProperty, value);
        }

        public FontAttributes BadgeFontAttributes
        {
            get => (FontAttributes)GetValue(BadgeFontAttributesProperty);
            set => SetValue(BadgeFontAttributesProperty, value);
        }

        public string BadgeFontFamily
        {
            get => (string)GetValue(BadgeFontFamilyProperty);
            set => SetValue(BadgeFontFamilyProperty, value);
        }

        public double BadgeFontSize
        {
            get => (double)GetValue(BadgeFontSizeProperty);
            set => SetValue(BadgeFontSizeProperty, value);
        }

        public bool BadgeHasShadow
        {
            get => (bool)GetValue(BadgeHasShadowProperty);
            set => SetValue(BadgeHasShadowProperty, value);
        }

        public string HidePasswordImageSource
        {
            get => (string)GetValue(HidePasswordImageSourceProperty);
            set => SetValue(HidePasswordImageSourceProperty, value);
        }

        public string BusyIcon
        {
            get => (string)GetValue(BusyIconProperty);
            set => SetValue(BusyIconProperty, value);
        }

        public string AvailableIcon
        {
            get => (string)GetValue(AvailableIconProperty);
            set => SetValue(AvailableIconProperty, value);
        }

        /// <summary>
        /// Hides Frame.Content behind a typed view of the holder created in the constructor. The
        /// cast throws if base.Content is set to any other kind of view.
        /// </summary>
        ContentView Content => (ContentView)base.Content;

        /// <summary>
        /// Creates a new instance of this <see cref="LorleVo.Components.BadgeView" />.
        /// </summary>
        public BadgeView()
        {
            // The holder must exist before UpdateBadgeProperties runs, because that method writes
            // into it and returns early when it is null.
            base.Content = new ContentView { VerticalOptions = LayoutOptions.Fill, HorizontalOptions = LayoutOptions.Fill };
            Padding = new Thickness(7, 3);
            VerticalOptions = LayoutOptions.Start;
            HorizontalOptions = LayoutOptions.End;
            // Applies the current values once, since property defaults do not raise the change
            // callback.
            UpdateBadgeProperties();
        }

        /// <summary>
        /// Rebuilds from scratch on every call from the constructor or any property change. A new
        /// child Label or image is created each time, so settings made directly on the previous
        /// child are lost. Overriders should expect many calls.
        /// </summary>
        public virtual void UpdateBadgeProperties()
        {
            if (Content == null)
            {
                return;
            }

            // Image mode uses zero padding and a transparent background on both the frame and the
            // image, so only the 20×20 icon shows.
            if (BadgeType == BadgeType.Image)
            {
                Content.Content = new BaseControls.ColoredSvgCachedImage();
                BaseControls.ColoredSvgCachedImage svgImage = this.Content.Content as BaseControls.ColoredSvgCachedImage;
                Padding = new Thickness(0);
                svgImage.VerticalOptions = svgImage.HorizontalOptions = LayoutOptions.CenterAndExpand;
                svgImage.WidthRequest = svgImage.HeightRequest = 20;
                svgImage.Aspect = Aspect.AspectFit;
                BackgroundColor = svgImage.BackgroundColor = Color.Transparent;
                // If BadgeIcon matches none of the three cases, Source is never set and the image
                // stays empty.
                switch (BadgeIcon)
                {
                    case BadgeIconImageType.Busy:
                        svgImage.Source = BusyIcon;
                        break;
                    case BadgeIconImageType.Available:
                        svgImage.Source = AvailableIcon;
                        break;
                    case BadgeIconImageType.Custom:
                        svgImage.Source = BadgeImagePath;
                        break;
                    default:
                        break;
                }
            }
            else
            {
                Content.Content = new Label();
                Label label = Content.Content as Label;
                Padding = new Thickness(7, 3);
                label.VerticalTextAlignment = TextAlignment.Center;
                label.HorizontalTextAlignment = TextAlignment.Center;
                // These checks compare against a freshly created Label, so they only skip
                // assignments that equal the Label defaults.
                if (label.FontAttributes != this.BadgeFontAttributes)
                    label.FontAttributes = this.BadgeFontAttributes;
                // A null, empty or whitespace family leaves the label's default font in place.
                if (!string.IsNullOrWhiteSpace(BadgeFontFamily))
                    label.FontFamily = BadgeFontFamily;
                // For example, BadgeFontSize 8 gives 8, while 0 or -1 keeps the label's current
                // default size.
                var fontSize = (BadgeFontSize > 0) ? BadgeFontSize : label.FontSize;
                if (label.FontSize != fontSize)
                    label.FontSize = fontSize;
                if (label.TextColor != this.BadgeTextColor)
                    label.TextColor = this.BadgeTextColor;
                // Text mode hides the whole badge when BadgeText is null or empty. The image
                // branch never sets IsVisible, so a badge hidden here stays hidden after switching
                // BadgeType to Image.
                var isVisible = !string.IsNullOrEmpty(BadgeText);
                if (this.IsVisible != isVisible)
                    this.IsVisible = isVisible;
                if (label.Text != this.BadgeText)
                    label.Text = this.BadgeText;
            }

            // Applied in both branches, after the content has been rebuilt.
            HasShadow = BadgeHasShadow;
        }

        /// <summary>
        /// BindableProperty callbacks must be static. The 'as' cast with a null-conditional call
        /// ignores any bindable object that is not a BadgeView.
        /// </summary>
        static void BadgePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as BadgeView)?.UpdateBadgeProperties();
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            // The base layout runs first, so the radius is computed after the new size is applied.
            base.OnSizeAllocated(width, height);

            UpdateCornerRadius(height);
        }

        /// <summary>
        /// Calculated and set the corner radius of the badge.
        /// </summary>
        /// <param name="heightHint">A possible height to use when deterining the corner radius.</param>
        void UpdateCornerRadius(double heightHint)
        {
            // Prefers the actual Height, then the allocated height hint, then an estimate from
            // font size plus vertical padding. For example, with Height 20 the radius is 10. With
            // Height 0, a hint of 0, font size 8 and Padding (7,3), VerticalThickness is 6, so the
            // radius is (8+6)/2 = 7.
            var radius = Height > 0 ? (float)Height / 2f : (heightHint > 0 ? ((float)heightHint / 2) : (float)(BadgeFontSize + Padding.VerticalThickness) / 2);
            // Assigning only on change avoids redundant property-change notifications and
            // re-rendering on every layout pass.
            if (CornerRadius != radius)
            {
                CornerRadius = radius;
            }
        }
    }
}
