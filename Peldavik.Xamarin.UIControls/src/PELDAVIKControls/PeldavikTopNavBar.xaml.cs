/*
 * Builds a top navigation bar whose title, icons, colors and commands are bindable properties,
 * plus an overflow list of secondary items. Tapping the more icon flips
 * ControlIsSecondaryOptionsVisible. When that flag becomes true, OnPropertyChanged calls
 * GetParent, which finds the layout just under the enclosing ContentPage. If that layout is
 * exactly an AbsoluteLayout or Grid, GetParent adds the lazily built ListView to it, with a tap
 * recognizer that closes it. The list's items, visibility, size and color are bindings back to
 * this control, so it follows later property changes by itself.
 */
using Peldavik.Xamarin.UIControls.BaseControls;
using Peldavik.Xamarin.UIControls.ContentViewBase;
using Peldavik.Xamarin.UIControls.Enums.HamburgerMenuControl;
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Peldavik.Xamarin.UIControls.PELDAVIKControls
{
    /// <summary>
    /// Common NavBar/Toolbar for applications  
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    
    public partial class PeldavikTopNavBar : BaseControlContentView
    {
        /// <summary>
        /// The layout that GetParent last chose to host the overflow panel; it is reassigned on
        /// every GetParent call.
        /// </summary>
        private Element ContainerParent;

        /// <summary>
        /// The overflow panel with the secondary items, made on first use; GetParent puts it on
        /// the page's root layout.
        /// </summary>
        private ListView moreOptions;

        /// <summary>
        /// Builds the panel on the first read and returns that same instance afterwards, so every
        /// GetParent call adds and raises one ListView whose bindings were set once in
        /// CreateMoreOptions.
        /// </summary>
        private View MoreOptions => moreOptions ?? (moreOptions = CreateMoreOptions());

        #region [ Control Properties ]

        /// <summary>
        /// Primary Toolbar Bar Items Icons
        /// </summary>
        public Thickness ControlPrimaryToolbarIconMargin
        {
            get => (Thickness)GetValue(ControlPrimaryToolbarIconMarginProperty);
            set => SetValue(ControlPrimaryToolbarIconMarginProperty, value);
        }

        /// <summary>
        /// Secondary Toolbar Bar Items Icons
        /// </summary>
        public Thickness ControlSecondaryToolbarIconMargin
        {
            get => (Thickness)GetValue(ControlSecondaryToolbarIconMarginProperty);
            set => SetValue(ControlSecondaryToolbarIconMarginProperty, value);
        }

        /// <summary>
        /// Page Title
        /// </summary>
        public string ControlPageTitle
        {
            get { return (string)GetValue(ControlPageTitleProperty); }
            set { SetValue(ControlPageTitleProperty, value); }
        }

        /// <summary>
        /// Primary Toolbar Items Icons
        /// </summary>
        public IEnumerable ControlPrimaryToolBarItemsSource
        {
            get => (IEnumerable)GetValue(ControlPrimaryToolBarItemsSourceProperty);
            set => SetValue(ControlPrimaryToolBarItemsSourceProperty, value);
        }

        /// <summary>
        /// Secondry Toolbar Items Icons
        /// </summary>
        public IEnumerable ControlSecondaryToolBarItemsSource
        {
            get => (IEnumerable)GetValue(ControlSecondaryToolBarItemsSourceProperty);
            set => SetValue(ControlSecondaryToolBarItemsSourceProperty, value);
        }

        /// <summary>
        /// Hamburger Menu Alignment
        /// </summary>
        public HamburgerMenuAlignment ControlHamburgerMenuAlignment
        {
            get => (HamburgerMenuAlignment)GetValue(ControlHamburgerMenuAlignmentProperty);
            set => SetValue(ControlHamburgerMenuAlignmentProperty, value);
        }

        #region Hamburger secondary items Properties
        /// <summary>
        /// Hamburger Secondary Menu Items Set
        /// </summary>
        public bool ControlIsSecondaryOptionsVisible
        {
            // Drives the overflow panel: CreateMoreOptions binds the list's IsVisible to this
            // property, and OnPropertyChanged attaches the list to a host layout each time it
            // turns true.
            get => (bool)GetValue(ControlIsSecondaryOptionsVisibleProperty);
            set => SetValue(ControlIsSecondaryOptionsVisibleProperty, value);
        }

        /// <summary>
        /// Bound to the overflow list's BackgroundColor in CreateMoreOptions, so changing it also
        /// recolors a panel that is already open.
        /// </summary>
        public Color ControlSecondaryOptionsBackgroundColor
        {
            get { return (Color)GetValue(ControlSecondaryOptionsBackgroundColorProperty); }
            set { SetValue(ControlSecondaryOptionsBackgroundColorProperty, value); }
        }
        #endregion
        #endregion

        #region [ Constructor ]
        /// <summary>
        /// Sizes the bar to the main display's width in device-independent units. For example, 1080
        /// pixels at density 2.625 gives a WidthRequest of about 411.4. The width is read once,
        /// here, and is not recomputed later.
        /// </summary>
        public PeldavikTopNavBar()
        {
            initialization();
            grdToolbar.WidthRequest = DeviceDisplay.MainDisplayInfo.Width / DeviceDisplay.MainDisplayInfo.Density;
        }
        #endregion

        /// <summary>
        /// Uses the caller's width directly as the WidthRequest, in the same units, instead of
        /// reading the display.
        /// </summary>
        public PeldavikTopNavBar(double width)
        {
            initialization();
            grdToolbar.WidthRequest = width;
        }

        /// <summary>
        /// Shared by both constructors, so the XAML tree and the more icon are set up the same way
        /// before either one sets the width.
        /// </summary>
        private void initialization()
        {
            // Must run first: the x:Name fields such as imgMoreIcon and grdToolbar are only
            // assigned inside InitializeComponent, and they are null before it runs.
            InitializeComponent();
            // Points the more icon at an embedded image resource; the assembly's full name is
            // URI-escaped because it contains spaces and commas.
            imgMoreIcon.Source = "resource://Peldavik.Xamarin.UIControls.Images.more.svg?assembly=" + System.Uri.EscapeUriString(typeof(PeldavikTopNavBar).Assembly.FullName);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="propertyName"></param>
        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // The base call runs before the checks below, so the ordinary property-changed
            // notification is raised whichever branch follows.
            base.OnPropertyChanged(propertyName);
            // Hamburger visibility is recomputed only when the alignment changes. Setting
            // ControlHamburgerIconSource on its own does not re-run this block, so the frames
            // reflect the icon source as it was at the last alignment change.
            if (propertyName == nameof(ControlHamburgerMenuAlignment))
            {
                // With no icon source, both hamburger frames are hidden whatever the alignment.
                // Otherwise Right shows only the right frame, and any other alignment value shows
                // only the left one.
                if (ControlHamburgerIconSource == null)
                {
                    frameHamburger.IsVisible = false;
                    frmRightHamburger.IsVisible = false;
                }
                else if (ControlHamburgerMenuAlignment == HamburgerMenuAlignment.Right)
                {
                    frameHamburger.IsVisible = false;
                    frmRightHamburger.IsVisible = true;
                }
                else
                {
                    frameHamburger.IsVisible = true;
                    frmRightHamburger.IsVisible = false;
                }
            }
            if (propertyName == nameof(ControlIsSecondaryOptionsVisible))
            {
                // Only the change to true is handled here. The change to false needs no code,
                // because the list's IsVisible binding hides the panel.
                if (ControlIsSecondaryOptionsVisible == true)
                {
                    GetParent(this);
                }
            }
        }

        /// <summary>
        /// On MoreIconTapGestureRecognizer event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MoreIconTapGestureRecognizer(object sender, EventArgs e)
        {
            // Toggles the flag in both directions; OnPropertyChanged and the list's IsVisible
            // binding do the rest.
            ControlIsSecondaryOptionsVisible = !ControlIsSecondaryOptionsVisible;
        }

        /// <summary>
        /// Get 
        /// </summary>
        /// <param name="sender"></param>
        private void GetParent(object sender)
        {

            // Both walkers start at the bar's direct parent. contentNumParent keeps that starting
            // point as a fallback.
            Element contentParent = ((PeldavikTopNavBar)sender).Parent;

            Element contentGrandparent = ((PeldavikTopNavBar)sender).Parent;

            Element contentNumParent = contentParent;

            // If the bar has no parent, ContainerParent becomes null, and the GetType call below
            // then throws a NullReferenceException.
            ContainerParent = contentGrandparent != null ? contentGrandparent : contentNumParent;
            // Walks up the tree, keeping the last element before a ContentPage. For example, with
            // bar → Grid A → StackLayout B → ContentPage, the result is B. With bar → A → B and no
            // page above, the walk reaches null, and the last step resets ContainerParent to the
            // direct parent A.
            while (contentGrandparent != null)
            {
                contentGrandparent = contentGrandparent.Parent;
                if (contentGrandparent is ContentPage)
                {
                    break;
                }
                ContainerParent = contentGrandparent != null ? contentGrandparent : contentNumParent;
            }

            // Exact type comparison: a subclass of AbsoluteLayout or Grid does not match. For any
            // other host type, nothing is added and the panel never appears.
            if (ContainerParent.GetType() == typeof(AbsoluteLayout))
            {
                AbsoluteLayout absParent = ContainerParent as AbsoluteLayout;
                TapGestureRecognizer numberTapped = new TapGestureRecognizer();
                // The recognizer is attached to the host layout, so a tap on that layout closes an
                // open panel through TappGestureEvent.
                numberTapped.Tapped += (s, e) => TappGestureEvent(absParent);
                absParent.Children.Add(MoreOptions);
                absParent.GestureRecognizers.Add(numberTapped);
                // Brings the panel to the front of the host's children so that it draws over the
                // page content.
                absParent.RaiseChild(MoreOptions);
            }
            else if (ContainerParent.GetType() == typeof(Grid))
            {
                Grid grdParent = ContainerParent as Grid;
                TapGestureRecognizer numberTapped = new TapGestureRecognizer();
                numberTapped.Tapped += (s, e) => TappGestureEvent(grdParent);
                // With no row or column set, the panel lands in the grid's first cell. Its
                // End/Start options then place it at the top-right of that cell.
                grdParent.Children.Add(MoreOptions);
                grdParent.GestureRecognizers.Add(numberTapped);
                grdParent.RaiseChild(MoreOptions);
            }

        }

        private ListView CreateMoreOptions()
        {
            // Anchored to the end and the top of its host. CreateSecondaryOptionTemplate supplies
            // the item template.
            var list = new ListView
            {
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Start,
                ItemTemplate = CreateSecondaryOptionTemplate()
            };
            // Each binding uses this control as its source, so the list takes its items,
            // visibility, size and color from the nav bar's own properties rather than from its
            // own BindingContext.
            list.SetBinding(ListView.ItemsSourceProperty, new Binding(nameof(ControlSecondaryToolBarItemsSource), source: this));
            list.SetBinding(IsVisibleProperty, new Binding(nameof(ControlIsSecondaryOptionsVisible), source: this));
            list.SetBinding(WidthRequestProperty, new Binding(nameof(ControlSecondaryOptionsWidth), source: this));
            list.SetBinding(HeightRequestProperty, new Binding(nameof(ControlSecondaryOptionsHeight), source: this));
            list.SetBinding(BackgroundColorProperty, new Binding(nameof(ControlSecondaryOptionsBackgroundColor), source: this));
            // Passes the tapped item as the command parameter; if no command is bound, the tap is
            // ignored.
            list.ItemTapped += (s, e) => ControlSecondaryItemTappedCommand?.Execute(e.Item);
            return list;
        }

        /// <summary>
        /// Back button: runs ControlBackIconTappedCommand.
        /// </summary>
        private void BackBtn_OnClicked(object sender, EventArgs e)
        {
            // The command receives null as its parameter, and nothing happens when no command is
            // bound.
            ControlBackIconTappedCommand?.Execute(null);
        }

        private void TappGestureEvent(Element parentLayout)
        {

            // Only closes the panel: a tap on the host layout while the panel is already hidden
            // leaves the flag false and does not reopen it.
            if (ControlIsSecondaryOptionsVisible == true)
            {
                ControlIsSecondaryOptionsVisible = !ControlIsSecondaryOptionsVisible;
            }
        }

        /// <summary>
        /// Height of the Icon
        /// </summary>
        public int ControlIconHeight
        {
            get => (int)GetValue(ControlIconHeightProperty);
            set => SetValue(ControlIconHeightProperty, value);
        }

        public int ControlIconWidth
        {
            get => (int)GetValue(ControlIconWidthProperty);
            set => SetValue(ControlIconWidthProperty, value);
        }

        public int ControlSecondaryIconHeight
        {
            get => (int)GetValue(ControlSecondaryIconHeightProperty);
            set => SetValue(ControlSecondaryIconHeightProperty, value);
        }

        public int ControlSecondaryIconWidth
        {
            get => (int)GetValue(ControlSecondaryIconWidthProperty);
            set => SetValue(ControlSecondaryIconWidthProperty, value);
        }

        /// <summary>
        /// Read by OnPropertyChanged when the alignment changes; a null value hides both hamburger
        /// frames.
        /// </summary>
        public string ControlHamburgerIconSource
        {
            get => (string)GetValue(ControlHamburgerIconSourceProperty);
            set => SetValue(ControlHamburgerIconSourceProperty, value);
        }

        public ICommand ControlHamburgerIconTappedCommand
        {
            get => (ICommand)GetValue(ControlHamburgerIconTappedCommandProperty);
            set => SetValue(ControlHamburgerIconTappedCommandProperty, value);
        }

        public ICommand ControlPrimaryItemTappedCommand
        {
            get => (ICommand)GetValue(ControlPrimaryItemTappedCommandProperty);
            set => SetValue(ControlPrimaryItemTappedCommandProperty, value);
        }

        /// <summary>
        /// Run from the overflow list's ItemTapped handler with the tapped item as its parameter.
        /// </summary>
        public ICommand ControlSecondaryItemTappedCommand
        {
            get => (ICommand)GetValue(ControlSecondaryItemTappedCommandProperty);
            set => SetValue(ControlSecondaryItemTappedCommandProperty, value);
        }

        /// <summary>
        /// Font size for Page Title 
        /// </summary>
        public double ControlPageTitleFontSize
        {
            get => (double)GetValue(ControlPageTitleFontSizeProperty);
            set => SetValue(ControlPageTitleFontSizeProperty, value);
        }

        /// <summary>
        /// Text Color for Page Title
        /// </summary>
        public Color ControlPageTitleTextColor
        {
            get => (Color)GetValue(ControlPageTitleTextColorProperty);
            set => SetValue(ControlPageTitleTextColorProperty, value);
        }

        /// <summary>
        /// Text Alignment for Page Title
        /// </summary>
        public TextAlignment ControlPageTitleTextAlignment
        {
            get => (TextAlignment)GetValue(ControlPageTitleTextAlignmentProperty);
            set => SetValue(ControlPageTitleTextAlignmentProperty, value);
        }

        public double ControlSecondaryIconTextFontSize
        {
            get => (double)GetValue(ControlSecondaryIconTextFontSizeProperty);
            set => SetValue(ControlSecondaryIconTextFontSizeProperty, value);
        }

        public Color ControlSecondaryIconTextColor
        {
            get => (Color)GetValue(ControlSecondaryIconTextColorProperty);
            set => SetValue(ControlSecondaryIconTextColorProperty, value);
        }

        /// <summary>
        ///  Font Attributes for controlPageTitle
        /// </summary>
        public FontAttributes ControlPageTitleTextFontAttributes
        {
            get => (FontAttributes)GetValue(ControlPageTitleTextFontAttributesProperty);
            set => SetValue(ControlPageTitleTextFontAttributesProperty, value);
        }

        public Thickness ControlPageTitleMargin
        {
            get => (Thickness)GetValue(ControlPageTitleMarginProperty);
            set => SetValue(ControlPageTitleMarginProperty, value);
        }

        public Thickness ControlSecondaryIconTextMargin
        {
            get => (Thickness)GetValue(ControlSecondaryIconTextMarginProperty);
            set => SetValue(ControlSecondaryIconTextMarginProperty, value);
        }

        public FontAttributes ControlSecondaryIconTextFontAttributes
        {
            get => (FontAttributes)GetValue(ControlSecondaryIconTextFontAttributesProperty);
            set => SetValue(ControlSecondaryIconTextFontAttributesProperty, value);
        }

        public TextAlignment ControlSecondaryIconTextAlignment
        {
            get => (TextAlignment)GetValue(ControlSecondaryIconTextAlignmentProperty);
            set => SetValue(ControlSecondaryIconTextAlignmentProperty, value);
        }

        /// <summary>
        /// Bound to the overflow list's WidthRequest; the int value is converted when the binding
        /// applies it to the double property.
        /// </summary>
        public int ControlSecondaryOptionsWidth
        {
            get => (int)GetValue(ControlSecondaryOptionsWidthProperty);
            set => SetValue(ControlSecondaryOptionsWidthProperty, value);
        }

        /// <summary>
        /// Bound to the overflow list's HeightRequest in the same way as the width.
        /// </summary>
        public int ControlSecondaryOptionsHeight
        {
            get => (int)GetValue(ControlSecondaryOptionsHeightProperty);
            set => SetValue(ControlSecondaryOptionsHeightProperty, value);
        }

        public string ControlBackButtonIconSource
        {
            get => (string)GetValue(ControlBackButtonIconSourceProperty);
            set => SetValue(ControlBackButtonIconSourceProperty, value);
        }

        /// <summary>
        /// Run by BackBtn_OnClicked with a null parameter.
        /// </summary>
        public ICommand ControlBackIconTappedCommand
        {
            get => (ICommand)GetValue(ControlBackIconTappedCommandProperty);
            set => SetValue(ControlBackIconTappedCommandProperty, value);
        }

        public Thickness ControlPageSecondaryTitleMargin
        {
            get => (Thickness)GetValue(ControlPageSecondaryTitleMarginProperty);
            set => SetValue(ControlPageSecondaryTitleMarginProperty, value);
        }

        public FontAttributes ControlPageSecondaryTitleTextFontAttributes
        {
            get => (FontAttributes)GetValue(ControlPageSecondaryTitleTextFontAttributesProperty);
            set => SetValue(ControlPageSecondaryTitleTextFontAttributesProperty, value);
        }

        public double ControlPageSecondaryTitleFontSize
        {
            get => (double)GetValue(ControlPageSecondaryTitleFontSizeProperty);
            set => SetValue(ControlPageSecondaryTitleFontSizeProperty, value);
        }

        public string ControlPageSecondaryTitle
        {
            get { return (string)GetValue(ControlPageSecondaryTitleProperty); }
            set { SetValue(ControlPageSecondaryTitleProperty, value); }
        }

        public Color ControlPageSecondaryTitleTextColor
        {
            get => (Color)GetValue(ControlPageSecondaryTitleTextColorProperty);
            set => SetValue(ControlPageSecondaryTitleTextColorProperty, value);
        }

        public TextAlignment ControlPageTitleSecondaryTextAlignment
        {
            get => (TextAlignment)GetValue(ControlPageTitleSecondaryTextAlignmentProperty);
            set => SetValue(ControlPageTitleSecondaryTextAlignmentProperty, value);
        }

        /// <summary>
        /// Sets Toolbar Images Fill Color The icons images
        /// </summary>
        public Color ControlImagesFillColor
        {
            get => (Color)GetValue(ControlImagesFillColorProperty);
            set => SetValue(ControlImagesFillColorProperty, value);
        }

        public Thickness ControlHamburgerMenuMargin
        {
            get => (Thickness)GetValue(ControlHamburgerMenuMarginProperty);
            set => SetValue(ControlHamburgerMenuMarginProperty, value);
        }

        public Thickness ControlBackMenuMargin
        {
            get => (Thickness)GetValue(ControlBackMenuMarginProperty);
            set => SetValue(ControlBackMenuMarginProperty, value);
        }
    }
}
