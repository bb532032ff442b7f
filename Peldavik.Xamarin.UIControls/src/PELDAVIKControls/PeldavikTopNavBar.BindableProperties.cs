/*
 * Declares the bindable property keys for the top navigation bar control: page titles, hamburger
 * and back icons, primary and secondary toolbar item sources, tap commands, and the sizes,
 * colours, margins and text styles around them. Each key is made by BindableProperty.Create from a
 * property name, a value type, the owning type PeldavikTopNavBar and a default value. Every key is
 * a static field shared by all instances, but each control instance keeps its own value. That
 * value stays at the default until it is set in XAML, through a binding or by code. Each nameof
 * argument only compiles if the class has a member with that name.
 */
using System.Collections;
using System.Collections.Generic;
using FFImageLoading.Svg.Forms;
using Peldavik.Xamarin.UIControls.ContentViewBase;
using Peldavik.Xamarin.UIControls.Enums.HamburgerMenuControl;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace Peldavik.Xamarin.UIControls.PELDAVIKControls
{
    public partial class PeldavikTopNavBar : BaseControlContentView
    {
        #region Local Variables
        /// <summary>
        /// Thickness takes left, top, right, bottom, so this default gives the primary toolbar
        /// icons no margin on any side.
        /// </summary>
        public static readonly BindableProperty ControlPrimaryToolbarIconMarginProperty = BindableProperty.Create(nameof(ControlPrimaryToolbarIconMargin), typeof(Thickness), typeof(PeldavikTopNavBar), new Thickness(0, 0, 0, 0));
        public static readonly BindableProperty ControlSecondaryToolbarIconMarginProperty = BindableProperty.Create(nameof(ControlSecondaryToolbarIconMargin), typeof(Thickness), typeof(PeldavikTopNavBar), new Thickness(0, 0, 0, 0));
        /// <summary>
        /// The default is an empty string rather than null, so reading the title before it is set
        /// gives "" and not null.
        /// </summary>
        public static readonly BindableProperty ControlPageTitleProperty =
          BindableProperty.Create(nameof(ControlPageTitle), typeof(string), typeof(PeldavikTopNavBar), "");
        /// <summary>
        /// The default of default(IEnumerable) is null, so a reader of this value gets null until
        /// an item source is assigned.
        /// </summary>
        public static readonly BindableProperty ControlPrimaryToolBarItemsSourceProperty =
            BindableProperty.Create(nameof(ControlPrimaryToolBarItemsSource), typeof(IEnumerable), typeof(PeldavikTopNavBar), default(IEnumerable));
        /// <summary>
        /// The secondary item source likewise starts as null.
        /// </summary>
        public static readonly BindableProperty ControlSecondaryToolBarItemsSourceProperty =
            BindableProperty.Create(nameof(ControlSecondaryToolBarItemsSource), typeof(IEnumerable), typeof(PeldavikTopNavBar), default(IEnumerable));

        public static readonly BindableProperty ControlHamburgerMenuAlignmentProperty = BindableProperty.Create(nameof(ControlHamburgerMenuAlignment),
            typeof(HamburgerMenuAlignment), typeof(PeldavikTopNavBar), null);


        /// <summary>
        /// This key is private, so code outside the class cannot pass it to SetValue or SetBinding.
        /// Its default is false.
        /// </summary>
        private static readonly BindableProperty ControlIsSecondaryOptionsVisibleProperty =
            BindableProperty.Create(nameof(ControlIsSecondaryOptionsVisible), typeof(bool), typeof(PeldavikTopNavBar), false);

        /// <summary>
        /// This key is also private. Its default colour is white, unlike the black defaults used
        /// for text and images below.
        /// </summary>
        private static readonly BindableProperty ControlSecondaryOptionsBackgroundColorProperty =
            BindableProperty.Create(nameof(ControlSecondaryOptionsBackgroundColor), typeof(Color), typeof(PeldavikTopNavBar), Color.White);
        /// <summary>
        /// The icon height and width keys both default to 30, so primary icons start out square.
        /// The values are held as int, not double.
        /// </summary>
        public static readonly BindableProperty ControlIconHeightProperty =
          BindableProperty.Create(nameof(ControlIconHeight), typeof(int), typeof(PeldavikTopNavBar), 30);
        public static readonly BindableProperty ControlIconWidthProperty =
          BindableProperty.Create(nameof(ControlIconWidth), typeof(int), typeof(PeldavikTopNavBar), 30);
        /// <summary>
        /// The secondary icon size keys also default to 30 by 30 and are kept apart from the
        /// primary ones, so either group can be resized alone.
        /// </summary>
        public static readonly BindableProperty ControlSecondaryIconHeightProperty =
          BindableProperty.Create(nameof(ControlSecondaryIconHeight), typeof(int), typeof(PeldavikTopNavBar), 30);
        public static readonly BindableProperty ControlSecondaryIconWidthProperty =
          BindableProperty.Create(nameof(ControlSecondaryIconWidth), typeof(int), typeof(PeldavikTopNavBar), 30);
        /// <summary>
        /// The hamburger icon source is held as a string, not an ImageSource, and defaults to null.
        /// </summary>
        public static readonly BindableProperty ControlHamburgerIconSourceProperty =
          BindableProperty.Create(nameof(ControlHamburgerIconSource), typeof(string), typeof(PeldavikTopNavBar), default(string));
        /// <summary>
        /// The three tap command keys below, like the back icon command further down, default to
        /// null, so no command is present until one is bound.
        /// </summary>
        public static readonly BindableProperty ControlHamburgerIconTappedCommandProperty =
        BindableProperty.Create(nameof(ControlHamburgerIconTappedCommand), typeof(System.Windows.Input.ICommand), typeof(PeldavikTopNavBar), default(System.Windows.Input.ICommand));
        public static readonly BindableProperty ControlPrimaryItemTappedCommandProperty =
        BindableProperty.Create(nameof(ControlPrimaryItemTappedCommand), typeof(System.Windows.Input.ICommand), typeof(PeldavikTopNavBar), default(System.Windows.Input.ICommand));
        public static readonly BindableProperty ControlSecondaryItemTappedCommandProperty =
        BindableProperty.Create(nameof(ControlSecondaryItemTappedCommand), typeof(System.Windows.Input.ICommand), typeof(PeldavikTopNavBar), default(System.Windows.Input.ICommand));
        /// <summary>
        /// The default is written as 10.0 because BindableProperty.Create rejects a default whose
        /// type does not match the return type; an int literal 10 would not match double.
        /// </summary>
        public static readonly BindableProperty ControlPageTitleFontSizeProperty =
          BindableProperty.Create(nameof(ControlPageTitleFontSize), typeof(double), typeof(PeldavikTopNavBar), 10.0);
        public static readonly BindableProperty ControlPageTitleTextColorProperty =
          BindableProperty.Create(nameof(ControlPageTitleTextColor), typeof(Color), typeof(PeldavikTopNavBar), Color.Black);
        /// <summary>
        /// The page title text starts centred.
        /// </summary>
        public static readonly BindableProperty ControlPageTitleTextAlignmentProperty =
          BindableProperty.Create(nameof(ControlPageTitleTextAlignment), typeof(TextAlignment), typeof(PeldavikTopNavBar), TextAlignment.Center);
        /// <summary>
        /// The secondary icon text font size uses the same 10.0 double default as the title, for
        /// the same type-match reason.
        /// </summary>
        public static readonly BindableProperty ControlSecondaryIconTextFontSizeProperty =
            BindableProperty.Create(nameof(ControlSecondaryIconTextFontSize), typeof(double), typeof(PeldavikTopNavBar), 10.0);
        public static readonly BindableProperty ControlSecondaryIconTextColorProperty =
          BindableProperty.Create(nameof(ControlSecondaryIconTextColor), typeof(Color), typeof(PeldavikTopNavBar), Color.Black);
        /// <summary>
        /// default(FontAttributes) is FontAttributes.None, so title text is neither bold nor italic
        /// until set.
        /// </summary>
        public static readonly BindableProperty ControlPageTitleTextFontAttributesProperty =
          BindableProperty.Create(nameof(ControlPageTitleTextFontAttributes), typeof(FontAttributes), typeof(PeldavikTopNavBar), default(FontAttributes));
        /// <summary>
        /// Thickness(10, 0, 0, 0) puts 10 units on the left edge only; top, right and bottom are
        /// zero.
        /// </summary>
        public static readonly BindableProperty ControlPageTitleMarginProperty =
          BindableProperty.Create(nameof(ControlPageTitleMargin), typeof(Thickness), typeof(PeldavikTopNavBar), new Thickness(10, 0, 0, 0));
        /// <summary>
        /// The secondary icon text has the same 10-unit left margin as the page title.
        /// </summary>
        public static readonly BindableProperty ControlSecondaryIconTextMarginProperty =
            BindableProperty.Create(nameof(ControlSecondaryIconTextMargin), typeof(Thickness), typeof(PeldavikTopNavBar), new Thickness(10, 0, 0, 0));
        public static readonly BindableProperty ControlSecondaryIconTextFontAttributesProperty =
          BindableProperty.Create(nameof(ControlSecondaryIconTextFontAttributes), typeof(FontAttributes), typeof(PeldavikTopNavBar), default(FontAttributes));
        public static readonly BindableProperty ControlSecondaryIconTextAlignmentProperty =
          BindableProperty.Create(nameof(ControlSecondaryIconTextAlignment), typeof(TextAlignment), typeof(PeldavikTopNavBar), TextAlignment.Center);
        /// <summary>
        /// The secondary options area defaults to 100 wide by 200 high, in int units.
        /// </summary>
        public static readonly BindableProperty ControlSecondaryOptionsWidthProperty =
            BindableProperty.Create(nameof(ControlSecondaryOptionsWidth), typeof(int), typeof(PeldavikTopNavBar), 100);
        public static readonly BindableProperty ControlSecondaryOptionsHeightProperty =
            BindableProperty.Create(nameof(ControlSecondaryOptionsHeight), typeof(int), typeof(PeldavikTopNavBar), 200);
        /// <summary>
        /// This is bound to ImageSource of the back button. With the default of null, the
        /// button shows no icon.
        /// </summary>
        public static readonly BindableProperty ControlBackButtonIconSourceProperty =
          BindableProperty.Create(nameof(ControlBackButtonIconSource), typeof(string), typeof(PeldavikTopNavBar), default(string));
        /// <summary>
        /// The back icon command has its own key, separate from the hamburger command, so each icon
        /// can trigger a different action.
        /// </summary>
        public static readonly BindableProperty ControlBackIconTappedCommandProperty =
          BindableProperty.Create(nameof(ControlBackIconTappedCommand), typeof(System.Windows.Input.ICommand), typeof(PeldavikTopNavBar), default(System.Windows.Input.ICommand));
        /// <summary>
        /// The secondary title margin repeats the primary title margin of 10 units on the left
        /// only.
        /// </summary>
        public static readonly BindableProperty ControlPageSecondaryTitleMarginProperty =
          BindableProperty.Create(nameof(ControlPageSecondaryTitleMargin), typeof(Thickness), typeof(PeldavikTopNavBar), new Thickness(10, 0, 0, 0));
        /// <summary>
        /// The secondary title font attributes default to FontAttributes.None.
        /// </summary>
        public static readonly BindableProperty ControlPageSecondaryTitleTextFontAttributesProperty =
          BindableProperty.Create(nameof(ControlPageSecondaryTitleTextFontAttributes), typeof(FontAttributes), typeof(PeldavikTopNavBar), default(FontAttributes));
        public static readonly BindableProperty ControlPageSecondaryTitleFontSizeProperty =
          BindableProperty.Create(nameof(ControlPageSecondaryTitleFontSize), typeof(double), typeof(PeldavikTopNavBar), 10.0);
        /// <summary>
        /// Like the primary title, the secondary title defaults to an empty string rather than
        /// null.
        /// </summary>
        public static readonly BindableProperty ControlPageSecondaryTitleProperty =
          BindableProperty.Create(nameof(ControlPageSecondaryTitle), typeof(string), typeof(PeldavikTopNavBar), "");
        public static readonly BindableProperty ControlPageSecondaryTitleTextColorProperty =
          BindableProperty.Create(nameof(ControlPageSecondaryTitleTextColor), typeof(Color), typeof(PeldavikTopNavBar), Color.Black);
        /// <summary>
        /// The secondary title text alignment defaults to Center, the same as the primary title.
        /// </summary>
        public static readonly BindableProperty ControlPageTitleSecondaryTextAlignmentProperty =
          BindableProperty.Create(nameof(ControlPageTitleSecondaryTextAlignment), typeof(TextAlignment), typeof(PeldavikTopNavBar), TextAlignment.Center);
        /// <summary>
        /// The single image fill colour defaults to black and is held as a Color value.
        /// </summary>
        public static readonly BindableProperty ControlImagesFillColorProperty =
          BindableProperty.Create(nameof(ControlImagesFillColor), typeof(Color), typeof(PeldavikTopNavBar), Color.Black);
        /// <summary>
        /// The hamburger menu and back menu margins both default to 10 units on the left and zero
        /// elsewhere.
        /// </summary>
        public static readonly BindableProperty ControlHamburgerMenuMarginProperty =
        BindableProperty.Create(nameof(ControlHamburgerMenuMargin), typeof(Thickness), typeof(PeldavikTopNavBar), new Thickness(10, 0, 0, 0));
        public static readonly BindableProperty ControlBackMenuMarginProperty =
          BindableProperty.Create(nameof(ControlBackMenuMargin), typeof(Thickness), typeof(PeldavikTopNavBar), new Thickness(10, 0, 0, 0));
        #endregion
    }
}
