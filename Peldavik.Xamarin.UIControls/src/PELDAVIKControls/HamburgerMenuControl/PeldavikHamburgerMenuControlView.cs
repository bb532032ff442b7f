using System.Collections.Generic;
using System.Windows.Input;
using Peldavik.Xamarin.UIControls.BaseControls;
using Peldavik.Xamarin.UIControls.ContentViewBase;
using Peldavik.Xamarin.UIControls.Interfaces.HamburgerMenuControl;
using Peldavik.Xamarin.UIControls.Enums.HamburgerMenuControl;
using Xamarin.Forms;

namespace Peldavik.Xamarin.UIControls.PELDAVIKControls.HamburgerMenuControl
{
    /// <summary>
    ///     A Hamburger menu control.
    /// </summary>
    public partial class PeldavikHamburgerMenuControlView : BaseControlContentView
    {
        /// <summary>
        /// Selected index 
        /// </summary>
        public static int SelectedItemIndexValue { get; set; } = -1;

        /// <summary>
        ///     The name of the assembly.
        /// </summary>
        public static string AssemblyName { get; set; } = System.Uri.EscapeUriString(typeof(PeldavikHamburgerMenuControlView).Assembly.FullName);

        /// <summary>
        ///     The control is presented property.
        /// </summary>
        public static readonly BindableProperty ControlIsPresentedProperty = BindableProperty.Create(
            nameof(ControlIsPresented),
            typeof(bool),
            typeof(PeldavikHamburgerMenuControlView),
            false,
            BindingMode.TwoWay,
            propertyChanged: OnPresentedValueChanged);

        /// <summary>
        ///     The control header text property.
        /// </summary>
        public static readonly BindableProperty ControlHeaderTextProperty = BindableProperty.Create(
            nameof(ControlHeaderText),
            typeof(string),
            typeof(PeldavikHamburgerMenuControlView),
            string.Empty,
            BindingMode.OneWay);

        /// <summary>
        ///     The item tapped command property.
        /// </summary>
        public static readonly BindableProperty ItemTappedCommandProperty = BindableProperty.Create(
            nameof(ItemTappedCommand),
            typeof(ICommand),
            typeof(PeldavikHamburgerMenuControlView),
            null,
            BindingMode.OneWay);

        /// <summary>
        ///     The header background color property.
        /// </summary>
        public static readonly BindableProperty ControlHeaderBackgroundColorProperty = BindableProperty.Create(
            nameof(ControlHeaderBackgroundColor),
            typeof(Color),
            typeof(PeldavikHamburgerMenuControlView),
            Color.Red,
            BindingMode.OneWay);

        /// <summary>
        ///     The menu background color property.
        /// </summary>
        public static readonly BindableProperty ControlMenuBackgroundColorProperty = BindableProperty.Create(
            nameof(ControlMenuBackgroundColor),
            typeof(Color),
            typeof(PeldavikHamburgerMenuControlView),
            Color.White,
            BindingMode.OneWay);

        /// <summary>
        ///     The menu text color property.
        /// </summary>
        public static readonly BindableProperty ControlMenuItemTextColorProperty = BindableProperty.Create(
            nameof(ControlMenuItemTextColor),
            typeof(Color),
            typeof(PeldavikHamburgerMenuControlView),
            Color.Red,
            BindingMode.OneWay);

        /// <summary>
        ///     The header text color property.
        /// </summary>
        public static readonly BindableProperty ControlHeaderTextColorProperty = BindableProperty.Create(
            nameof(ControlHeaderTextColor),
            typeof(Color),
            typeof(PeldavikHamburgerMenuControlView),
            Color.White,
            BindingMode.OneWay);

        /// <summary>
        ///     The control separator color property.
        /// </summary>
        public static readonly BindableProperty ControlSeparatorColorProperty = BindableProperty.Create(
            nameof(ControlSeparatorColor),
            typeof(Color),
            typeof(PeldavikHamburgerMenuControlView),
            Color.Gray,
            BindingMode.OneWay);

        /// <summary>
        ///     The control menu items source property.
        /// </summary>
        public static readonly BindableProperty ControlMenuItemsSourceProperty = BindableProperty.Create(
            nameof(ControlMenuItemsSource),
            typeof(IEnumerable<IHamburgerMenuItem>),
            typeof(PeldavikHamburgerMenuControlView),
            null,
            BindingMode.OneWay);

        /// <summary>
        ///     The hamburger menu alignment property.
        /// </summary>
        public static readonly BindableProperty ControlPanelAlignmentProperty = BindableProperty.Create(
            nameof(ControlPanelAlignment),
            typeof(HamburgerMenuAlignment),
            typeof(PeldavikHamburgerMenuControlView),
            HamburgerMenuAlignment.Left,
            BindingMode.OneWay,
            propertyChanged: OnHamburgerMenuAlignmentChanged);

        /// <summary>
        ///     The menu item font size property.
        /// </summary>
        public static readonly BindableProperty ControlMenuItemFontSizeProperty = BindableProperty.Create(
            nameof(ControlMenuItemFontSize),
            typeof(double),
            typeof(PeldavikHamburgerMenuControlView),
            14d,
            BindingMode.OneWay);

        /// <summary>
        ///     The header image height property.
        /// </summary>
        public static readonly BindableProperty ControlHeaderImageHeightProperty = BindableProperty.Create(
            nameof(ControlHeaderImageHeight),
            typeof(double),
            typeof(PeldavikHamburgerMenuControlView),
            100d,
            BindingMode.OneWay);

        /// <summary>
        ///     The header image width property.
        /// </summary>
        public static readonly BindableProperty ControlHeaderImageWidthProperty = BindableProperty.Create(
            nameof(ControlHeaderImageWidth),
            typeof(double),
            typeof(PeldavikHamburgerMenuControlView),
            100d,
            BindingMode.OneWay);

        /// <summary>
        ///     The header image corner radius property.
        /// </summary>
        public static readonly BindableProperty ControlHeaderImageCornerRadiusProperty = BindableProperty.Create(
            nameof(ControlHeaderImageCornerRadius),
            typeof(double),
            typeof(PeldavikHamburgerMenuControlView),
            50d,
            BindingMode.OneWay);

        /// <summary>
        ///     The header font size property.
        /// </summary>
        public static readonly BindableProperty ControlHeaderFontSizeProperty = BindableProperty.Create(
            nameof(ControlHeaderFontSize),
            typeof(double),
            typeof(PeldavikHamburgerMenuControlView),
            16d,
            BindingMode.OneWay);

        /// <summary>
        ///     The control separator height property.
        /// </summary>
        public static readonly BindableProperty ControlSeparatorHeightProperty = BindableProperty.Create(
            nameof(ControlSeparatorHeight),
            typeof(double),
            typeof(PeldavikHamburgerMenuControlView),
            1d,
            BindingMode.OneWay);

        /// <summary>
        ///     The header icon property.
        /// </summary>
        public static readonly BindableProperty ControlHeaderIconProperty = BindableProperty.Create(
            nameof(ControlHeaderIcon),
            typeof(string),
            typeof(PeldavikHamburgerMenuControlView),
            "resource://Peldavik.Xamarin.UIControls.Images.user.svg?assembly=" + AssemblyName,
            BindingMode.OneWay);

        /// <summary>
        ///     The header image border color property.
        /// </summary>
        public static readonly BindableProperty ControlHeaderImageBorderColorProperty = BindableProperty.Create(
            nameof(ControlHeaderImageBorderColor),
            typeof(Color),
            typeof(PeldavikHamburgerMenuControlView),
            Color.White,
            BindingMode.OneWay);

        /// <summary>
        ///     The menu view cell height property.
        /// </summary>
        public static readonly BindableProperty ControlMenuItemHeightProperty = BindableProperty.Create(
            nameof(ControlMenuItemHeight),
            typeof(double),
            typeof(PeldavikHamburgerMenuControlView),
            60d,
            BindingMode.OneWay);

        /// <summary>
        ///     The hamburger panel width property.
        /// </summary>
        public static readonly BindableProperty ControlWidthProperty = BindableProperty.Create(
            nameof(ControlWidth),
            typeof(double),
            typeof(PeldavikHamburgerMenuControlView),
            0d,
            BindingMode.OneWay);

        /// <summary>
        ///     The hamburger header height property.
        /// </summary>
        public static readonly BindableProperty ControlHeaderHeightProperty = BindableProperty.Create(
            nameof(ControlHeaderHeight),
            typeof(double),
            typeof(PeldavikHamburgerMenuControlView),
            200d,
            BindingMode.OneWay);

        /// <summary>
        ///     The header font attribute property.
        /// </summary>
        public static readonly BindableProperty ControlHeaderFontAttributeProperty = BindableProperty.Create(
            nameof(ControlHeaderFontAttribute),
            typeof(FontAttributes),
            typeof(PeldavikHamburgerMenuControlView),
            FontAttributes.Bold,
            BindingMode.OneWay);

        /// <summary>
        ///     The menu item font attribute property.
        /// </summary>
        public static readonly BindableProperty ControlMenuItemFontAttributeProperty = BindableProperty.Create(
            nameof(ControlMenuItemFontAttribute),
            typeof(FontAttributes),
            typeof(PeldavikHamburgerMenuControlView),
            FontAttributes.Bold,
            BindingMode.OneWay);

        /// <summary>
        ///     The header font family property.
        /// </summary>
        public static readonly BindableProperty ControlHeaderFontFamilyProperty = BindableProperty.Create(
            nameof(ControlHeaderFontFamily),
            typeof(string),
            typeof(PeldavikHamburgerMenuControlView),
            null,
            BindingMode.OneWay);

        /// <summary>
        ///     The menu item font family property.
        /// </summary>
        public static readonly BindableProperty ControlMenuItemFontFamilyProperty = BindableProperty.Create(
            nameof(ControlMenuItemFontFamily),
            typeof(string),
            typeof(PeldavikHamburgerMenuControlView),
            null,
            BindingMode.OneWay);

        /// <summary>
        /// The menu shows while it is presented.
        /// </summary>
        private static void OnPresentedValueChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((PeldavikHamburgerMenuControlView)bindable).IsVisible = (bool)newValue;
        }

        /// <summary>
        /// Shows the drawer on the chosen side and hides the other.
        /// </summary>
        private static void OnHamburgerMenuAlignmentChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var view = (PeldavikHamburgerMenuControlView)bindable;
            view.leftHamburgerGrid.IsVisible = (HamburgerMenuAlignment)newValue == HamburgerMenuAlignment.Left;
            view.rightHamburgerGrid.IsVisible = !view.leftHamburgerGrid.IsVisible;
        }

        #region Properties

        public bool ControlIsPresented
        {
            get => (bool)GetValue(ControlIsPresentedProperty);
            set => SetValue(ControlIsPresentedProperty, value);
        }

        public string ControlHeaderText
        {
            get => (string)GetValue(ControlHeaderTextProperty);
            set => SetValue(ControlHeaderTextProperty, value);
        }

        public ICommand ItemTappedCommand
        {
            get => (ICommand)GetValue(ItemTappedCommandProperty);
            set => SetValue(ItemTappedCommandProperty, value);
        }

        public Color ControlHeaderBackgroundColor
        {
            get => (Color)GetValue(ControlHeaderBackgroundColorProperty);
            set => SetValue(ControlHeaderBackgroundColorProperty, value);
        }

        public Color ControlMenuBackgroundColor
        {
            get => (Color)GetValue(ControlMenuBackgroundColorProperty);
            set => SetValue(ControlMenuBackgroundColorProperty, value);
        }

        public Color ControlMenuItemTextColor
        {
            get => (Color)GetValue(ControlMenuItemTextColorProperty);
            set => SetValue(ControlMenuItemTextColorProperty, value);
        }

        public Color ControlHeaderTextColor
        {
            get => (Color)GetValue(ControlHeaderTextColorProperty);
            set => SetValue(ControlHeaderTextColorProperty, value);
        }

        public Color ControlSeparatorColor
        {
            get => (Color)GetValue(ControlSeparatorColorProperty);
            set => SetValue(ControlSeparatorColorProperty, value);
        }

        public IEnumerable<IHamburgerMenuItem> ControlMenuItemsSource
        {
            get => (IEnumerable<IHamburgerMenuItem>)GetValue(ControlMenuItemsSourceProperty);
            set => SetValue(ControlMenuItemsSourceProperty, value);
        }

        public HamburgerMenuAlignment ControlPanelAlignment
        {
            get => (HamburgerMenuAlignment)GetValue(ControlPanelAlignmentProperty);
            set => SetValue(ControlPanelAlignmentProperty, value);
        }

        public double ControlMenuItemFontSize
        {
            get => (double)GetValue(ControlMenuItemFontSizeProperty);
            set => SetValue(ControlMenuItemFontSizeProperty, value);
        }

        public double ControlHeaderImageHeight
        {
            get => (double)GetValue(ControlHeaderImageHeightProperty);
            set => SetValue(ControlHeaderImageHeightProperty, value);
        }

        public double ControlHeaderImageWidth
        {
            get => (double)GetValue(ControlHeaderImageWidthProperty);
            set => SetValue(ControlHeaderImageWidthProperty, value);
        }

        public double ControlHeaderImageCornerRadius
        {
            get => (double)GetValue(ControlHeaderImageCornerRadiusProperty);
            set => SetValue(ControlHeaderImageCornerRadiusProperty, value);
        }

        public double ControlHeaderFontSize
        {
            get => (double)GetValue(ControlHeaderFontSizeProperty);
            set => SetValue(ControlHeaderFontSizeProperty, value);
        }

        public double ControlSeparatorHeight
        {
            get => (double)GetValue(ControlSeparatorHeightProperty);
            set => SetValue(ControlSeparatorHeightProperty, value);
        }

        public string ControlHeaderIcon
        {
            get => (string)GetValue(ControlHeaderIconProperty);
            set => SetValue(ControlHeaderIconProperty, value);
        }

        public Color ControlHeaderImageBorderColor
        {
            get => (Color)GetValue(ControlHeaderImageBorderColorProperty);
            set => SetValue(ControlHeaderImageBorderColorProperty, value);
        }

        public double ControlMenuItemHeight
        {
            get => (double)GetValue(ControlMenuItemHeightProperty);
            set => SetValue(ControlMenuItemHeightProperty, value);
        }

        public double ControlWidth
        {
            get => (double)GetValue(ControlWidthProperty);
            set => SetValue(ControlWidthProperty, value);
        }

        public double ControlHeaderHeight
        {
            get => (double)GetValue(ControlHeaderHeightProperty);
            set => SetValue(ControlHeaderHeightProperty, value);
        }

        public FontAttributes ControlHeaderFontAttribute
        {
            get => (FontAttributes)GetValue(ControlHeaderFontAttributeProperty);
            set => SetValue(ControlHeaderFontAttributeProperty, value);
        }

        public FontAttributes ControlMenuItemFontAttribute
        {
            get => (FontAttributes)GetValue(ControlMenuItemFontAttributeProperty);
            set => SetValue(ControlMenuItemFontAttributeProperty, value);
        }

        public string ControlHeaderFontFamily
        {
            get => (string)GetValue(ControlHeaderFontFamilyProperty);
            set => SetValue(ControlHeaderFontFamilyProperty, value);
        }

        public string ControlMenuItemFontFamily
        {
            get => (string)GetValue(ControlMenuItemFontFamilyProperty);
            set => SetValue(ControlMenuItemFontFamilyProperty, value);
        }

        #endregion
    }
}
