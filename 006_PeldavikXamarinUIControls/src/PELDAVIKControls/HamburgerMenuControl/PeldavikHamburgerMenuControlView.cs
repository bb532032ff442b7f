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
        public static readonly BindableProperty HeaderBackgroundColorProperty = BindableProperty.Create(
            nameof(ControlHeaderBackgroundColor),
            typeof(Color),
            typeof(PeldavikHamburgerMenuControlView),
            Color.Red,
            BindingMode.OneWay);

        /// <summary>
        ///     The menu background color property.
        /// </summary>
        public static readonly BindableProperty MenuBackgroundColorProperty = BindableProperty.Create(
            nameof(ControlMenuBackgroundColor),
            typeof(Color),
            typeof(PeldavikHamburgerMenuControlView),
            Color.White,
            BindingMode.OneWay);

        /// <summary>
        ///     The menu text color property.
        /// </summary>
        public static readonly BindableProperty MenuTextColorProperty = BindableProperty.Create(
            nameof(ControlMenuItemTextColor),
            typeof(Color),
            typeof(PeldavikHamburgerMenuControlView),
            Color.Red,
            BindingMode.OneWay);

        /// <summary>
        ///     The header text color property.
        /// </summary>
        public static readonly BindableProperty HeaderTextColorProperty = BindableProperty.Create(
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
        public static readonly BindableProperty HamburgerMenuAlignmentProperty = BindableProperty.Create(
            nameof(ControlPanelAlignment),
            typeof(HamburgerMenuAlignment),
            typeof(PeldavikHamburgerMenuControlView),
            HamburgerMenuAlignment.Left,
            BindingMode.OneWay,
            propertyChanged: OnHamburgerMenuAlignmentChanged);

        /// <summary>
        ///     The menu item font size property.
        /// </summary>
        public static readonly BindableProperty MenuItemFontSizeProperty = BindableProperty.Create(
            nameof(ControlMenuItemFontSize),
            typeof(double),
            typeof(PeldavikHamburgerMenuControlView),
            14d,
            BindingMode.OneWay);

        /// <summary>
        ///     The header image height property.
        /// </summary>
        public static readonly BindableProperty HeaderImageHeightProperty = BindableProperty.Create(
            nameof(ControlHeaderImageHeight),
            typeof(double),
            typeof(PeldavikHamburgerMenuControlView),
            100d,
            BindingMode.OneWay);

        /// <summary>
        ///     The header image width property.
        /// </summary>
        public static readonly BindableProperty HeaderImageWidthProperty = BindableProperty.Create(
            nameof(ControlHeaderImageWidth),
            typeof(double),
            typeof(PeldavikHamburgerMenuControlView),
            100d,
            BindingMode.OneWay);

        /// <summary>
        ///     The header image corner radius property.
        /// </summary>
        public static readonly BindableProperty HeaderImageCornerRadiusProperty = BindableProperty.Create(
            nameof(ControlHeaderImageCornerRadius),
            typeof(double),
            typeof(PeldavikHamburgerMenuControlView),
            50d,
            BindingMode.OneWay);

        /// <summary>
        ///     The header font size property.
        /// </summary>
        public static readonly BindableProperty HeaderFontSizeProperty = BindableProperty.Create(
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
        public static readonly BindableProperty IconProperty = BindableProperty.Create(
            nameof(ControlHeaderIcon),
            typeof(string),
            typeof(PeldavikHamburgerMenuControlView),
            "resource://Peldavik.Xamarin.UIControls.Images.user.svg?assembly=" + AssemblyName,
            BindingMode.OneWay);

        /// <summary>
        ///     The header image border color property.
        /// </summary>
        public static readonly BindableProperty HeaderImageBorderColorProperty = BindableProperty.Create(
            nameof(ControlHeaderImageBorderColor),
            typeof(Color),
            typeof(PeldavikHamburgerMenuControlView),
            Color.White,
            BindingMode.OneWay);

        /// <summary>
        ///     The menu view cell height property.
        /// </summary>
        public static readonly BindableProperty MenuViewCellHeightProperty = BindableProperty.Create(
            nameof(ControlMenuItemHeight),
            typeof(double),
            typeof(PeldavikHamburgerMenuControlView),
            60d,
            BindingMode.OneWay);

        /// <summary>
        ///     The hamburger panel width property.
        /// </summary>
        public static readonly BindableProperty HamburgerPanelWidthProperty = BindableProperty.Create(
            nameof(ControlWidth),
            typeof(double),
            typeof(PeldavikHamburgerMenuControlView),
            0d,
            BindingMode.OneWay);

        /// <summary>
        ///     The hamburger header height property.
        /// </summary>
        public static readonly BindableProperty HamburgerHeaderHeightProperty = BindableProperty.Create(
            nameof(ControlHeaderHeight),
            typeof(double),
            typeof(PeldavikHamburgerMenuControlView),
            200d,
            BindingMode.OneWay);

        /// <summary>
        ///     The header font attribute property.
        /// </summary>
        public static readonly BindableProperty HeaderFontAttributeProperty = BindableProperty.Create(
            nameof(ControlHeaderFontAttribute),
            typeof(FontAttributes),
            typeof(PeldavikHamburgerMenuControlView),
            FontAttributes.Bold,
            BindingMode.OneWay);

        /// <summary>
        ///     The menu item font attribute property.
        /// </summary>
        public static readonly BindableProperty MenuItemFontAttributeProperty = BindableProperty.Create(
            nameof(ControlMenuItemFontAttribute),
            typeof(FontAttributes),
            typeof(PeldavikHamburgerMenuControlView),
            FontAttributes.Bold,
            BindingMode.OneWay);

        /// <summary>
        ///     The header font family property.
        /// </summary>
        public static readonly BindableProperty HeaderFontFamilyProperty = BindableProperty.Create(
            nameof(ControlHeaderFontFamily),
            typeof(string),
            typeof(PeldavikHamburgerMenuControlView),
            null,
            BindingMode.OneWay);

        /// <summary>
        ///     The menu item font family property.
        /// </summary>
        public static readonly BindableProperty MenuItemFontFamilyProperty = BindableProperty.Create(
            nameof(ControlMenuItemFontFamily),
            typeof(string),
            typeof(PeldavikHamburgerMenuControlView),
            null,
            BindingMode.OneWay);
    }
}
