using System;
using System.Windows.Input;

using FFImageLoading.Svg.Forms;
using Peldavik.Xamarin.UIControls.BaseControls;
using Peldavik.Xamarin.UIControls.ContentViewBase;
using PopupEnums = Peldavik.Xamarin.UIControls.Enums.PeldavikPopup;
using Peldavik.Xamarin.UIControls.ExceptionHandling;
using Peldavik.Xamarin.UIControls.ExtendedEntries;
using Peldavik.Xamarin.UIControls.SubControls;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Peldavik.Xamarin.UIControls.PELDAVIKControls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PeldavikPopup : BaseControlContentView
    {
        #region Bindable Properties
        /// <summary>
        /// Placement of the footer button row; the Expand variants let the row take spare space in
        /// the footer.
        /// </summary>
        public static readonly BindableProperty ControlFooterButtonsVerticalOptionsProperty =
            BindableProperty.Create(nameof(ControlFooterButtonsVerticalOptions),
            typeof(LayoutOptions),
            typeof(PeldavikPopup),
            LayoutOptions.StartAndExpand,
            BindingMode.TwoWay);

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
        /// Zero means the footer buttons draw no border.
        /// </summary>
        public static readonly BindableProperty ControlFooterButtonsBorderWidthProperty =
            BindableProperty.Create(nameof(ControlFooterButtonsBorderWidth),
            typeof(int),
            typeof(PeldavikPopup),
            0,
            BindingMode.TwoWay);

        /// <summary>
        /// Transparent so footer buttons show the popup body colour behind them.
        /// </summary>
        public static readonly BindableProperty ControlFooterButtonsBackgroundColorProperty =
            BindableProperty.Create(nameof(ControlFooterButtonsBackgroundColor),
            typeof(Color),
            typeof(PeldavikPopup),
            Color.Transparent,
            BindingMode.TwoWay);

        /// <summary>
        /// Footer button size in device-independent units; with two buttons at 150 wide each, the
        /// row needs 300 units plus spacing.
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
        /// True by default so the close icon responds to taps.
        /// </summary>
        public static readonly BindableProperty ControlCloseButtonIsEnabledProperty =
            BindableProperty.Create(nameof(ControlCloseButtonIsEnabled),
            typeof(bool),
            typeof(PeldavikPopup),
            true,
            BindingMode.TwoWay);

        /// <summary>
        /// None by default, meaning the popup appears without a slide direction.
        /// </summary>
        public static readonly BindableProperty ControlAnimationDirectionProperty =
            BindableProperty.Create(nameof(ControlAnimationDirection),
            typeof(PopupEnums.PopupAnimationDirection),
            typeof(PeldavikPopup),
            PopupEnums.PopupAnimationDirection.None,
            BindingMode.TwoWay);

        /// <summary>
        /// Decides whether a tap on the area outside the popup body closes it.
        /// </summary>
        public static readonly BindableProperty ControlCloseWhenBackgroundClickedProperty =
            BindableProperty.Create(nameof(ControlCloseWhenBackgroundClicked),
            typeof(bool),
            typeof(PeldavikPopup),
            null,
            BindingMode.TwoWay);

        /// <summary>
        /// Starts false, so the popup stays hidden until a caller or binding sets it to true;
        /// two-way mode lets the popup write back when it hides itself.
        /// </summary>
        public static readonly BindableProperty ControlIsVisibleProperty =
            BindableProperty.Create(nameof(ControlIsVisible),
            typeof(bool),
            typeof(PeldavikPopup),
            false,
            BindingMode.TwoWay);

        /// <summary>
        /// Declared on this type with its own default of 40 on the left and right, so the popup
        /// keeps side gaps from the screen edges unless a caller overrides it.
        /// </summary>
        public static readonly BindableProperty MarginProperty = BindableProperty.Create(
            nameof(Margin),
            typeof(Thickness),
            typeof(PeldavikPopup),
            new Thickness(40,0,40,0),
            BindingMode.TwoWay);

        /// <summary>
        /// Inner spacing of the popup frame, 10 on every side by default.
        /// </summary>
        public static readonly BindableProperty PaddingProperty = BindableProperty.Create(
            nameof(Padding),
            typeof(Thickness),
            typeof(PeldavikPopup),
            new Thickness(10),
            BindingMode.TwoWay);

        /// <summary>
        /// Colour of the popup body itself.
        /// </summary>
        public static readonly BindableProperty ControlBackgroundColorProperty = BindableProperty.Create(
            nameof(ControlBackgroundColor),
            typeof(Color),
            typeof(PeldavikPopup),
            Color.White,
            BindingMode.TwoWay);

        /// <summary>
        /// Colour of the area behind the popup body, grey by default.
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

        /// <summary>
        /// Gap between header, content and footer in the popup's stack.
        /// </summary>
        public static readonly BindableProperty ControlItemsSpacingProperty = BindableProperty.Create(
            nameof(ControlItemsSpacing),
            typeof(double),
            typeof(PeldavikPopup),
            10.0,
            BindingMode.TwoWay);

        /// <summary>
        /// No left padding by default so the header text lines up with the body padding; the right
        /// side leaves room beside the close icon.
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

        /// <summary>
        /// default(FontAttributes) means no bold or italic.
        /// </summary>
        public static readonly BindableProperty ControlHeaderTextFontAttributesProperty = BindableProperty.Create(
            nameof(ControlHeaderTextFontAttributes),
            typeof(FontAttributes),
            typeof(PeldavikPopup),
            default(FontAttributes),
            BindingMode.TwoWay);

        /// <summary>
        /// An empty family falls back to the platform's default font.
        /// </summary>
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
        /// The default points at an SVG embedded in this assembly; the assembly's full name is
        /// escaped because it contains spaces and commas that would otherwise break the resource
        /// URI query.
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
        /// The caller's view placed between the header and the footer; null leaves that area empty.
        /// </summary>
        public static readonly BindableProperty ControlContentProperty = BindableProperty.Create(
            nameof(ControlContent),
            typeof(View),
            typeof(PeldavikPopup),
            null,
            BindingMode.TwoWay);
        
        /// <summary>
        /// Optional view for the footer area alongside the button layout chosen by ControlType.
        /// </summary>
        public static readonly BindableProperty ControlFooterContentProperty = BindableProperty.Create(
            nameof(ControlFooterContent),
            typeof(View),
            typeof(PeldavikPopup),
            null,
            BindingMode.TwoWay);

        /// <summary>
        /// Selects the footer layout: no button, one button or two buttons. NoButton is the
        /// default, so the button text and command properties have no visible effect until this is
        /// changed.
        /// </summary>
        public static readonly BindableProperty ControlTypeProperty = BindableProperty.Create(
            nameof(ControlType),
            typeof(PopupEnums.PopupType),
            typeof(PeldavikPopup),
            PopupEnums.PopupType.NoButton,
            BindingMode.TwoWay);

        /// <summary>
        /// Right margin of 10 keeps the close icon off the popup's edge.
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

        /// <summary>
        /// Used only when ControlType shows one or two footer buttons.
        /// </summary>
        public static readonly BindableProperty ControlButtonOneTextProperty = BindableProperty.Create(
            nameof(ControlButtonOneText),
            typeof(string),
            typeof(PeldavikPopup),
            string.Empty,
            BindingMode.TwoWay);

        /// <summary>
        /// Used only when ControlType shows two footer buttons.
        /// </summary>
        public static readonly BindableProperty ControlButtonTwoTextProperty = BindableProperty.Create(
            nameof(ControlButtonTwoText),
            typeof(string),
            typeof(PeldavikPopup),
            string.Empty,
            BindingMode.TwoWay);

        /// <summary>
        /// Shared by the footer buttons; a null command leaves them without an action.
        /// </summary>
        public static readonly BindableProperty ControlButtonClickedCommandProperty = BindableProperty.Create(
            nameof(ControlButtonClickedCommand),
            typeof(ICommand),
            typeof(PeldavikPopup),
            null,
            BindingMode.TwoWay);
        #endregion

        #region Constructor(s)

        public PeldavikPopup()
        {
            // Must run before BindingContext is assigned so the XAML elements exist and pick up
            // the context when it is set.
            InitializeComponent();
            // Binding to itself lets the XAML bind directly to these bindable properties by name,
            // so any BindingContext a caller sets afterwards replaces this and detaches those
            // bindings.
            BindingContext = this;
        }

        #endregion
    }
}
