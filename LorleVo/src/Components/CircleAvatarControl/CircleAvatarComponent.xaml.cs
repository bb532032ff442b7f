/*
 * Draws a circular avatar from two nested frames: an outer frame, whose background colour is set
 * from BorderColor, and an inner frame that holds an image and a text label. Bindable properties
 * hold the radius, colours, image, text and font size. The OnPropertyChanged override reacts to
 * some of them by resizing the frames, recolouring the outer frame, showing or hiding the image
 * and label, or deriving child automation IDs. The constructor must call InitializeComponent
 * before sizing, because sizing writes to the named XAML elements.
 */
using System;
using System.Runtime.CompilerServices;
using LorleVo.Components;
using LorleVo.Utils;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LorleVo.Components.CircleAvatarControl
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CircleAvatarComponent : BaseView
    {
        #region Bindable Properties

        /// <summary>
        /// The default of 20 matches the default argument of SetCircleAvatarRadius. An avatar that
        /// never sets Radius gets no change notification, so the constructor's call is what sizes
        /// it.
        /// </summary>
        public static readonly BindableProperty RadiusProperty
            = BindableProperty.Create(nameof(Radius), typeof(float),
                typeof(CircleAvatarComponent), 20f);

        /// <summary>
        /// These colour defaults are read from the theme table once, when the static fields are
        /// initialised.
        /// </summary>
        public static readonly BindableProperty ColorProperty
            = BindableProperty.Create(nameof(Color), typeof(Color), typeof(CircleAvatarComponent),
                Color.FromHex(LorleVo.Theme.BaseControl.BaseTheme[LorleVo.Enums.ThemeColorName.PrimaryColorLight]));

        public static readonly BindableProperty BorderColorProperty
          = BindableProperty.Create(nameof(BorderColor), typeof(Color), typeof(CircleAvatarComponent),
              Color.FromHex(LorleVo.Theme.BaseControl.BaseTheme[LorleVo.Enums.ThemeColorName.PrimaryColorDark]));

        public static readonly BindableProperty ImageSourceProperty
           = BindableProperty.Create(nameof(ImageSource), typeof(ImageSource),
               typeof(CircleAvatarComponent), default);

        public static readonly BindableProperty TextProperty
            = BindableProperty.Create(nameof(Text), typeof(string), typeof(CircleAvatarComponent), string.Empty);

        public static readonly BindableProperty TextColorProperty
           = BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(CircleAvatarComponent),
               Color.FromHex(LorleVo.Theme.BaseControl.BaseTheme[LorleVo.Enums.ThemeColorName.CardColorBrightness]));

        public static readonly BindableProperty FontSizeProperty
        = BindableProperty.Create(nameof(FontSize), typeof(double), typeof(CircleAvatarComponent), 20d);
        #endregion

        #region Actions

        public Action ValidateForm { get; set; }
        #endregion

        #region Get/Set

        public double FontSize
        {
            get => (double)GetValue(FontSizeProperty);
            set => SetValue(FontSizeProperty, value);
        }

        public ImageSource ImageSource
        {
            get => (ImageSource)GetValue(ImageSourceProperty);
            set => SetValue(ImageSourceProperty, value);
        }

        public float Radius
        {
            get => (float)GetValue(RadiusProperty);
            set => SetValue(RadiusProperty, value);
        }

        public Color Color
        {
            get => (Color)GetValue(ColorProperty);
            set => SetValue(ColorProperty, value);
        }

        public Color BorderColor
        {
            get => (Color)GetValue(BorderColorProperty);
            set => SetValue(BorderColorProperty, value);
        }

        public Color TextColor
        {
            get => (Color)GetValue(TextColorProperty);
            set => SetValue(TextColorProperty, value);
        }

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        #endregion
        public CircleAvatarComponent()
        {
            InitializeComponent();
            // This sizes the frames for the default radius, because no Radius change has fired
            // yet.
            SetCircleAvatarRadius();
        }

        /// <summary>
        /// For example, radius 20 gives the inner frame a corner radius of 20 and a size of 40 by
        /// 40. The outer frame gets a corner radius of 21 and a size of 42 by 42, so it is 2 units
        /// wider and taller than the inner frame.
        /// </summary>
        private void SetCircleAvatarRadius(float radius = 20)
        {
            innerFrame.CornerRadius = radius;
            // The chained assignment keeps the width equal to the height, which keeps the shape a
            // circle.
            innerFrame.HeightRequest = innerFrame.WidthRequest = 2 * radius;
            outerFrame.CornerRadius = radius + 1;
            // This doubles the outer corner radius, which is already radius plus 1, rather than
            // the radius itself.
            outerFrame.HeightRequest = outerFrame.WidthRequest = 2 * outerFrame.CornerRadius;
        }

        private void SetAutomationIds()
        {
            // With a null or blank AutomationId, the children keep whatever IDs they already had.
            if (!string.IsNullOrWhiteSpace(AutomationId))
            {
                // Each child ID is built by ToAutomationID from the control's own ID, this tag and
                // a part name.
                string controlType = "cai";
                this.outerFrame.AutomationId = this.AutomationId.ToAutomationID(controlType, "border_frame");
                this.innerFrame.AutomationId = this.AutomationId.ToAutomationID(controlType, "inner_frame");
                this.imgBackground.AutomationId = this.AutomationId.ToAutomationID(controlType, "image");
                this.lblText.AutomationId = this.AutomationId.ToAutomationID(controlType, "title_text");
            }
        }

        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // The base call runs first, so the change is still reported as usual before the
            // children are updated.
            base.OnPropertyChanged(propertyName);
            switch (propertyName)
            {
                // Changes come in by property name, so each case is matched with nameof against
                // the wrapper property.
                case nameof(Radius):
                    SetCircleAvatarRadius(this.Radius);
                    break;
                case nameof(BorderColor):
                    this.outerFrame.BackgroundColor = BorderColor;
                    break;
                case nameof(ImageSource):
                    // A null source hides the image view.
                    this.imgBackground.IsVisible = this.ImageSource != null;
                    break;
                case nameof(Text):
                    // Null or empty text hides the label, but whitespace-only text still shows it.
                    this.lblText.IsVisible = !String.IsNullOrEmpty(this.Text);
                    break;
                // AutomationId is inherited from Element, so setting it in XAML also reaches this
                // switch.
                case nameof(AutomationId):
                    SetAutomationIds();
                    break;
                default:
                    break;
            }
        }
    }
}
