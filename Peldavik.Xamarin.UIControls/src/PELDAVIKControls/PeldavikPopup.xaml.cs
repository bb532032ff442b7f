/*
 * Defines a popup control whose look and behaviour are driven entirely by bindable properties.
 * Callers show or hide it by setting ControlIsVisible, and pick zero, one or two footer buttons
 * through ControlType. The OnPropertyChanged override reacts to those two properties. Showing the
 * popup copies the flag into the view's own IsVisible and runs AnimateIn, which slides or fades
 * the popupBody element according to ControlAnimationDirection. The background-tap and close-tap
 * handlers hide the popup by clearing ControlIsVisible, so every hide goes through the same
 * property-changed path as a hide set from outside.
 */
using System;
using System.Windows.Input;

using FFImageLoading.Svg.Forms;
using Peldavik.Xamarin.UIControls.BaseControls;
using Peldavik.Xamarin.UIControls.ContentViewBase;
using PopupEnums = Peldavik.Xamarin.UIControls.Enums.PeldavikPopup;
using System.Runtime.CompilerServices;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Peldavik.Xamarin.UIControls.PELDAVIKControls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PeldavikPopup : BaseControlContentView
    {
        #region Bindable Properties
        /// <summary>
        /// Every property in this region is registered with TwoWay as its default binding mode. A
        /// binding that names no Mode therefore also copies values changed inside the control back
        /// to its source, for example ControlIsVisible being set to false by a close tap. The value
        /// passed after the owner type is what GetValue returns until something is set. Here the
        /// footer buttons start at StartAndExpand vertically.
        /// </summary>
        public static readonly BindableProperty ControlFooterButtonsVerticalOptionsProperty =
            BindableProperty.Create(nameof(ControlFooterButtonsVerticalOptions),
            typeof(LayoutOptions),
            typeof(PeldavikPopup),
            LayoutOptions.StartAndExpand,
            BindingMode.TwoWay);

        /// <summary>
        /// The footer buttons are centred and expanding horizontally unless a caller overrides
        /// this.
        /// </summary>
        public static readonly BindableProperty ControlFooterButtonsHorizontalOptionsProperty =
            BindableProperty.Create(nameof(ControlFooterButtonsHorizontalOptions),
            typeof(LayoutOptions),
            typeof(PeldavikPopup),
            LayoutOptions.CenterAndExpand,
            BindingMode.TwoWay);

        public static readonly BindableProperty ControlFooterButtonsTextColorProperty =
            BindableProperty.Create(nameof(ControlFooterButtonsTextColor),
            typeof(Color),
            typeof(PeldavikPopup),
            Color.Black,
            BindingMode.TwoWay);

        /// <summary>
        /// The border width is stored as an int, unlike the double used for the footer button
        /// height and width below. It defaults to zero, so no border is drawn until one is set.
        /// </summary>
        public static readonly BindableProperty ControlFooterButtonsBorderWidthProperty =
            BindableProperty.Create(nameof(ControlFooterButtonsBorderWidth),
            typeof(int),
            typeof(PeldavikPopup),
            0,
            BindingMode.TwoWay);

        public static readonly BindableProperty ControlFooterButtonsBackgroundColorProperty =
            BindableProperty.Create(nameof(ControlFooterButtonsBackgroundColor),
            typeof(Color),
            typeof(PeldavikPopup),
            Color.Transparent,
            BindingMode.TwoWay);

        /// <summary>
        /// With the default height of 50.0 and width of 150.0, each footer button is 150 by 50
        /// units unless the caller or the layout options change that.
        /// </summary>
        public static readonly BindableProperty ControlFooterButtonsHeightProperty =
            BindableProperty.Create(nameof(ControlFooterButtonsHeight),
            typeof(double),
            typeof(PeldavikPopup),
            50.0,
            BindingMode.TwoWay);

        public static readonly BindableProperty ControlFooterButtonsWidthProperty =
            BindableProperty.Create(nameof(ControlFooterButtonsWidth),
            typeof(double),
            typeof(PeldavikPopup),
            150.0,
            BindingMode.TwoWay);

        public static readonly BindableProperty ControlFooterButtonsCornerRadiusProperty =
            BindableProperty.Create(nameof(ControlFooterButtonsCornerRadius),
            typeof(int),
            typeof(PeldavikPopup),
            0,
            BindingMode.TwoWay);
             
        /// <summary>
        /// OnCloseTapped reads this flag. It defaults to true, so a close tap hides the popup.
        /// Setting it to false makes the close tap do nothing while leaving the popup open.
        /// </summary>
        public static readonly BindableProperty ControlCloseButtonIsEnabledProperty =
            BindableProperty.Create(nameof(ControlCloseButtonIsEnabled),
            typeof(bool),
            typeof(PeldavikPopup),
            true,
            BindingMode.TwoWay);

        /// <summary>
        /// The default None reaches the default branch in AnimateIn, so the popup appears with no
        /// slide and no fade.
        /// </summary>
        public static readonly BindableProperty ControlAnimationDirectionProperty =
            BindableProperty.Create(nameof(ControlAnimationDirection),
            typeof(PopupEnums.PopupAnimationDirection),
            typeof(PeldavikPopup),
            PopupEnums.PopupAnimationDirection.None,
            BindingMode.TwoWay);

        /// <summary>
        /// OnBackgroundTapped reads this flag. The popup only closes from a background tap while it
        /// is true. When it is false, a tap outside the body leaves ControlIsVisible unchanged.
        /// </summary>
        public static readonly BindableProperty ControlCloseWhenBackgroundClickedProperty =
            BindableProperty.Create(nameof(ControlCloseWhenBackgroundClicked),
            typeof(bool),
            typeof(PeldavikPopup),
            null,
            BindingMode.TwoWay);

        /// <summary>
        /// This is the single switch for showing and hiding. OnPropertyChanged mirrors each change
        /// into the inherited IsVisible and animates only on the change to true.
        /// </summary>
        public static readonly BindableProperty ControlIsVisibleProperty =
            BindableProperty.Create(nameof(ControlIsVisible),
            typeof(bool),
            typeof(PeldavikPopup),
            false,
            BindingMode.TwoWay);

        /// <summary>
        /// Horizontal margins of 40 on each side and none at the top or bottom keep the body inset
        /// from the left and right edges by default.
        /// </summary>
        public static readonly BindableProperty MarginProperty = BindableProperty.Create(
            nameof(Margin),
            typeof(Thickness),
            typeof(PeldavikPopup),
            new Thickness(40,0,40,0),
            BindingMode.TwoWay);

        /// <summary>
        /// A uniform inner padding of 10 on all four sides.
        /// </summary>
        public static readonly BindableProperty PaddingProperty = BindableProperty.Create(
            nameof(Padding),
            typeof(Thickness),
            typeof(PeldavikPopup),
            new Thickness(10),
            BindingMode.TwoWay);

        public static readonly BindableProperty ControlBackgroundColorProperty = BindableProperty.Create(
            nameof(ControlBackgroundColor),
            typeof(Color),
            typeof(PeldavikPopup),
            Color.White,
            BindingMode.TwoWay);

        /// <summary>
        /// This colour is kept separate from ControlBackgroundColor (white by default), giving the
        /// control two independent colours with a gray and a white default.
        /// </summary>
        public static readonly BindableProperty ControlPopupBackgroundColorProperty = BindableProperty.Create(
            nameof(ControlPopupBackgroundColor),
            typeof(Color),
            typeof(PeldavikPopup),
            Color.Gray,
            BindingMode.TwoWay);

        public static readonly BindableProperty ControlCornerRadiusProperty = BindableProperty.Create(
            nameof(ControlCornerRadius),
            typeof(double),
            typeof(PeldavikPopup),
            0.0,
            BindingMode.TwoWay);

        public static readonly BindableProperty ControlItemsSpacingProperty = BindableProperty.Create(
            nameof(ControlItemsSpacing),
            typeof(double),
            typeof(PeldavikPopup),
            10.0,
            BindingMode.TwoWay);

        /// <summary>
        /// The header padding is zero on the left and 10 on the top, right and bottom.
        /// </summary>
        public static readonly BindableProperty ControlHeaderPaddingProperty = BindableProperty.Create(
            nameof(ControlHeaderPadding), 
            typeof(Thickness), typeof(PeldavikPopup), 
            new Thickness(0,10,10,10), 
            BindingMode.TwoWay);

        public static readonly BindableProperty ControlHeaderTextProperty = BindableProperty.Create(
            nameof(ControlHeaderText),
            typeof(string),
            typeof(PeldavikPopup),
            string.Empty,
            BindingMode.TwoWay);

        public static readonly BindableProperty ControlHeaderTextHorizontalOptionsProperty = BindableProperty.Create(
            nameof(ControlHeaderTextHorizontalOptions),
            typeof(LayoutOptions),
            typeof(PeldavikPopup),
            LayoutOptions.Start,
            BindingMode.TwoWay);

        public static readonly BindableProperty ControlHeaderTextFontSizeProperty = BindableProperty.Create(
            nameof(ControlHeaderTextFontSize),
            typeof(double),
            typeof(PeldavikPopup),
            20.0,
            BindingMode.TwoWay);

        public static readonly BindableProperty ControlHeaderTextFontAttributesProperty = BindableProperty.Create(
            nameof(ControlHeaderTextFontAttributes),
            typeof(FontAttributes),
            typeof(PeldavikPopup),
            default(FontAttributes),
            BindingMode.TwoWay);

        public static readonly BindableProperty ControlHeaderTextFontFamilyProperty = BindableProperty.Create(
            nameof(ControlHeaderTextFontFamily),
            typeof(string),
            typeof(PeldavikPopup),
            string.Empty,
            BindingMode.TwoWay);

        public static readonly BindableProperty ControlHeaderTextColorProperty = BindableProperty.Create(
            nameof(ControlHeaderTextColor),
            typeof(Color),
            typeof(PeldavikPopup),
            Color.Black,
            BindingMode.TwoWay);

        /// <summary>
        /// By default this is a resource URI that names an embedded SVG in this control's own
        /// assembly. The assembly's full name is URI-escaped because it contains spaces, commas and
        /// equals signs that would otherwise break the query string.
        /// </summary>
        public static readonly BindableProperty ControlCloseIconProperty = BindableProperty.Create(
            nameof(ControlCloseIcon),
            typeof(string),
            typeof(PeldavikPopup),
            "resource://Peldavik.Xamarin.UIControls.Images.cross.svg?assembly=" + Uri.EscapeUriString(typeof(PeldavikPopup).Assembly.FullName),
            BindingMode.TwoWay);

        public static readonly BindableProperty ControlCloseIconHeightProperty = BindableProperty.Create(
            nameof(ControlCloseIconHeight),
            typeof(double),
            typeof(PeldavikPopup),
            20.0,
            BindingMode.TwoWay);

        public static readonly BindableProperty ControlCloseIconWidthProperty = BindableProperty.Create(
            nameof(ControlCloseIconWidth),
            typeof(double),
            typeof(PeldavikPopup),
            20.0,
            BindingMode.TwoWay);

        /// <summary>
        /// A View supplied by the caller, null by default. Nothing in this class checks it, so an
        /// empty popup is allowed.
        /// </summary>
        public static readonly BindableProperty ControlContentProperty = BindableProperty.Create(
            nameof(ControlContent),
            typeof(View),
            typeof(PeldavikPopup),
            null,
            BindingMode.TwoWay);
        
        public static readonly BindableProperty ControlFooterContentProperty = BindableProperty.Create(
            nameof(ControlFooterContent),
            typeof(View),
            typeof(PeldavikPopup),
            null,
            BindingMode.TwoWay);

        /// <summary>
        /// NoButton is the default. This value only affects btnOne and btnTwo when it changes,
        /// because the visibility update lives in OnPropertyChanged.
        /// </summary>
        public static readonly BindableProperty ControlTypeProperty = BindableProperty.Create(
            nameof(ControlType),
            typeof(PopupEnums.PopupType),
            typeof(PeldavikPopup),
            PopupEnums.PopupType.NoButton,
            BindingMode.TwoWay);

        /// <summary>
        /// By default the close icon is pushed 10 units in from the right and has no other margin.
        /// </summary>
        public static readonly BindableProperty ControlCloseIconMarginProperty = BindableProperty.Create(
            nameof(ControlCloseIconMargin),
            typeof(Thickness),
            typeof(PeldavikPopup),
            new Thickness(0,0,10,0),
            BindingMode.TwoWay);


        public static readonly BindableProperty ControlFooterPaddingProperty = BindableProperty.Create(
            nameof(ControlFooterPadding),
            typeof(Thickness),
            typeof(PeldavikPopup),
            new Thickness(0),
            BindingMode.TwoWay);

        public static readonly BindableProperty ControlButtonOneTextProperty = BindableProperty.Create(
            nameof(ControlButtonOneText),
            typeof(string),
            typeof(PeldavikPopup),
            string.Empty,
            BindingMode.TwoWay);

        public static readonly BindableProperty ControlButtonTwoTextProperty = BindableProperty.Create(
            nameof(ControlButtonTwoText),
            typeof(string),
            typeof(PeldavikPopup),
            string.Empty,
            BindingMode.TwoWay);

        /// <summary>
        /// An ICommand slot that defaults to null. Nothing in this class runs it, so its use
        /// depends on whatever binds to it.
        /// </summary>
        public static readonly BindableProperty ControlButtonClickedCommandProperty = BindableProperty.Create(
            nameof(ControlButtonClickedCommand),
            typeof(ICommand),
            typeof(PeldavikPopup),
            null,
            BindingMode.TwoWay);
        #endregion

        #region Properties

        public LayoutOptions ControlFooterButtonsVerticalOptions
        {
            get => (LayoutOptions)GetValue(ControlFooterButtonsVerticalOptionsProperty);
            set => SetValue(ControlFooterButtonsVerticalOptionsProperty, value);
        }

        public LayoutOptions ControlFooterButtonsHorizontalOptions
        {
            get => (LayoutOptions)GetValue(ControlFooterButtonsHorizontalOptionsProperty);
            set => SetValue(ControlFooterButtonsHorizontalOptionsProperty, value);
        }

        public Color ControlFooterButtonsTextColor
        {
            get => (Color)GetValue(ControlFooterButtonsTextColorProperty);
            set => SetValue(ControlFooterButtonsTextColorProperty, value);
        }

        public int ControlFooterButtonsBorderWidth
        {
            get => (int)GetValue(ControlFooterButtonsBorderWidthProperty);
            set => SetValue(ControlFooterButtonsBorderWidthProperty, value);
        }

        public Color ControlFooterButtonsBackgroundColor
        {
            get => (Color)GetValue(ControlFooterButtonsBackgroundColorProperty);
            set => SetValue(ControlFooterButtonsBackgroundColorProperty, value);
        }

        public double ControlFooterButtonsHeight
        {
            get => (double)GetValue(ControlFooterButtonsHeightProperty);
            set => SetValue(ControlFooterButtonsHeightProperty, value);
        }

        public double ControlFooterButtonsWidth
        {
            get => (double)GetValue(ControlFooterButtonsWidthProperty);
            set => SetValue(ControlFooterButtonsWidthProperty, value);
        }

        public int ControlFooterButtonsCornerRadius
        {
            get => (int)GetValue(ControlFooterButtonsCornerRadiusProperty);
            set => SetValue(ControlFooterButtonsCornerRadiusProperty, value);
        }

        public bool ControlCloseButtonIsEnabled
        {
            get => (bool)GetValue(ControlCloseButtonIsEnabledProperty);
            set => SetValue(ControlCloseButtonIsEnabledProperty, value);
        }

        public PopupEnums.PopupAnimationDirection ControlAnimationDirection
        {
            get => (PopupEnums.PopupAnimationDirection)GetValue(ControlAnimationDirectionProperty);
            set => SetValue(ControlAnimationDirectionProperty, value);
        }

        public bool ControlCloseWhenBackgroundClicked
        {
            get => (bool)GetValue(ControlCloseWhenBackgroundClickedProperty);
            set => SetValue(ControlCloseWhenBackgroundClickedProperty, value);
        }

        public bool ControlIsVisible
        {
            get => (bool)GetValue(ControlIsVisibleProperty);
            set => SetValue(ControlIsVisibleProperty, value);
        }

        /// <summary>
        /// The new modifier hides the inherited Margin instead of overriding it. Code holding a
        /// PeldavikPopup reference reads and writes MarginProperty. Code holding a base-class
        /// reference still reaches the View's own margin, so the two can hold different values.
        /// </summary>
        public new Thickness Margin
        {
            get => (Thickness)GetValue(MarginProperty);
            set => SetValue(MarginProperty, value);
        }

        /// <summary>
        /// Padding follows the same pattern as Margin. Assigning through a base-class reference
        /// updates the inherited padding, not PaddingProperty.
        /// </summary>
        public new Thickness Padding
        {
            get => (Thickness)GetValue(PaddingProperty);
            set => SetValue(PaddingProperty, value);
        }

        public Color ControlBackgroundColor
        {
            get => (Color)GetValue(ControlBackgroundColorProperty);
            set => SetValue(ControlBackgroundColorProperty, value);
        }

        public Color ControlPopupBackgroundColor
        {
            get => (Color)GetValue(ControlPopupBackgroundColorProperty);
            set => SetValue(ControlPopupBackgroundColorProperty, value);
        }

        public double ControlCornerRadius
        {
            get => (double)GetValue(ControlCornerRadiusProperty);
            set => SetValue(ControlCornerRadiusProperty, value);
        }

        public double ControlItemsSpacing
        {
            get => (double)GetValue(ControlItemsSpacingProperty);
            set => SetValue(ControlItemsSpacingProperty, value);
        }

        public Thickness ControlHeaderPadding
        {
            get => (Thickness)GetValue(ControlHeaderPaddingProperty);
            set => SetValue(ControlHeaderPaddingProperty, value);
        }

        public string ControlHeaderText
        {
            get => (string)GetValue(ControlHeaderTextProperty);
            set => SetValue(ControlHeaderTextProperty, value);
        }

        public LayoutOptions ControlHeaderTextHorizontalOptions
        {
            get => (LayoutOptions)GetValue(ControlHeaderTextHorizontalOptionsProperty);
            set => SetValue(ControlHeaderTextHorizontalOptionsProperty, value);
        }

        public double ControlHeaderTextFontSize
        {
            get => (double)GetValue(ControlHeaderTextFontSizeProperty);
            set => SetValue(ControlHeaderTextFontSizeProperty, value);
        }

        public FontAttributes ControlHeaderTextFontAttributes
        {
            get => (FontAttributes)GetValue(ControlHeaderTextFontAttributesProperty);
            set => SetValue(ControlHeaderTextFontAttributesProperty, value);
        }

        public string ControlHeaderTextFontFamily
        {
            get => (string)GetValue(ControlHeaderTextFontFamilyProperty);
            set => SetValue(ControlHeaderTextFontFamilyProperty, value);
        }

        public Color ControlHeaderTextColor
        {
            get => (Color)GetValue(ControlHeaderTextColorProperty);
            set => SetValue(ControlHeaderTextColorProperty, value);
        }

        public string ControlCloseIcon
        {
            get => (string)GetValue(ControlCloseIconProperty);
            set => SetValue(ControlCloseIconProperty, value);
        }

        public double ControlCloseIconHeight
        {
            get => (double)GetValue(ControlCloseIconHeightProperty);
            set => SetValue(ControlCloseIconHeightProperty, value);
        }

        public double ControlCloseIconWidth
        {
            get => (double)GetValue(ControlCloseIconWidthProperty);
            set => SetValue(ControlCloseIconWidthProperty, value);
        }

        public View ControlContent
        {
            get => (View)GetValue(ControlContentProperty);
            set => SetValue(ControlContentProperty, value);
        }

        public View ControlFooterContent
        {
            get => (View)GetValue(ControlFooterContentProperty);
            set => SetValue(ControlFooterContentProperty, value);
        }

        public PopupEnums.PopupType ControlType
        {
            get => (PopupEnums.PopupType)GetValue(ControlTypeProperty);
            set => SetValue(ControlTypeProperty, value);
        }

        public Thickness ControlCloseIconMargin
        {
            get => (Thickness)GetValue(ControlCloseIconMarginProperty);
            set => SetValue(ControlCloseIconMarginProperty, value);
        }

        public Thickness ControlFooterPadding
        {
            get => (Thickness)GetValue(ControlFooterPaddingProperty);
            set => SetValue(ControlFooterPaddingProperty, value);
        }

        public string ControlButtonOneText
        {
            get => (string)GetValue(ControlButtonOneTextProperty);
            set => SetValue(ControlButtonOneTextProperty, value);
        }

        public string ControlButtonTwoText
        {
            get => (string)GetValue(ControlButtonTwoTextProperty);
            set => SetValue(ControlButtonTwoTextProperty, value);
        }

        public ICommand ControlButtonClickedCommand
        {
            get => (ICommand)GetValue(ControlButtonClickedCommandProperty);
            set => SetValue(ControlButtonClickedCommandProperty, value);
        }

        #endregion

        #region Constructor(s)

        /// <summary>
        /// Building the popup loads its XAML first, so that popupBody, btnOne and btnTwo exist
        /// before any property change handler touches them.
        /// </summary>
        public PeldavikPopup()
        {
            InitializeComponent();
            // Pointing the binding context at the control itself lets its internal bindings
            // resolve against these properties. It also means any binding placed on the popup
            // instance without an explicit Source resolves against the popup, not against an
            // inherited view model.
            BindingContext = this;
        }

        #endregion

        #region Show and hide

        /// <summary>
        /// ControlIsVisible shows or hides the popup; ControlType picks the footer buttons.
        /// </summary>
        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // The base call runs first, so the inherited handling of the property change, such as
            // raising PropertyChanged for observers, happens before the popup updates its own
            // state. The framework calls this only when a value actually changes, so setting
            // ControlIsVisible to true twice runs AnimateIn once.
            base.OnPropertyChanged(propertyName);
            if (propertyName == nameof(ControlIsVisible))
            {
                // The inherited IsVisible is copied on both true and false. Hiding takes effect
                // immediately and has no exit animation.
                IsVisible = ControlIsVisible;
                if (ControlIsVisible)
                {
                    // AnimateIn runs after IsVisible becomes true, so the body's start offset or
                    // zero opacity is applied to a view that is already visible.
                    AnimateIn();
                }
            }
            else if (propertyName == nameof(ControlType))
            {
                // SingleButton and TwoButton both show the first button, and NoButton hides it.
                // For example, TwoButton shows both buttons, SingleButton shows only btnOne, and
                // NoButton shows neither.
                btnOne.IsVisible = ControlType == PopupEnums.PopupType.SingleButton || ControlType == PopupEnums.PopupType.TwoButton;
                btnTwo.IsVisible = ControlType == PopupEnums.PopupType.TwoButton;
            }
        }

        /// <summary>
        /// Slides the popup body in from the chosen side, or fades it in.
        /// </summary>
        private void AnimateIn()
        {
            // Each slide case first moves the body off by the popup's full current Width or Height
            // and then falls through to the shared TranslateTo below. The Fade and default cases
            // return early so that no translation runs.
            switch (ControlAnimationDirection)
            {
                case PopupEnums.PopupAnimationDirection.Left:
                    // Left starts the body one full width to the left. If Width is 360,
                    // TranslationX becomes -360 and then animates to 0.
                    popupBody.TranslationX = -Width;
                    break;
                case PopupEnums.PopupAnimationDirection.Right:
                    popupBody.TranslationX = Width;
                    break;
                case PopupEnums.PopupAnimationDirection.Top:
                    // Top uses a negative height, so with a Height of 640 the body starts at
                    // TranslationY -640 and drops into place.
                    popupBody.TranslationY = -Height;
                    break;
                case PopupEnums.PopupAnimationDirection.Bottom:
                    popupBody.TranslationY = Height;
                    break;
                case PopupEnums.PopupAnimationDirection.Fade:
                    // Opacity is reset to zero before fading, so a popup shown a second time fades
                    // in again instead of staying fully opaque from the last run.
                    popupBody.Opacity = 0;
                    // The returned task is discarded, so AnimateIn returns before the fade
                    // finishes and callers are not blocked.
                    _ = popupBody.FadeTo(1);
                    return;
                // Any other direction, including None, leaves translation and opacity exactly as
                // they are and shows the body with no animation.
                default:
                    return;
            }
            // Both axes animate back to zero, which also clears any offset left on the other axis
            // by an earlier show that used a different direction. As with the fade, the animation
            // runs without being awaited.
            _ = popupBody.TranslateTo(0, 0);
        }

        /// <summary>
        /// This handler hides the popup only by clearing ControlIsVisible. The hide therefore goes
        /// through OnPropertyChanged, and with a default TwoWay binding the false value is written
        /// back to the bound source.
        /// </summary>
        private void OnBackgroundTapped(object sender, EventArgs e)
        {
            if (ControlCloseWhenBackgroundClicked)
            {
                ControlIsVisible = false;
            }
        }

        /// <summary>
        /// This handler works the same way as OnBackgroundTapped, but it is gated by
        /// ControlCloseButtonIsEnabled. With the default of true, a tap on the close icon always
        /// hides the popup.
        /// </summary>
        private void OnCloseTapped(object sender, EventArgs e)
        {
            if (ControlCloseButtonIsEnabled)
            {
                ControlIsVisible = false;
            }
        }

        #endregion
    }
}
