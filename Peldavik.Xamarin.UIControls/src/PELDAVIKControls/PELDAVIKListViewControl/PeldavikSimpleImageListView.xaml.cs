/*
 * Wraps the PeldavikListView named simpleListView in its XAML and exposes bindable properties for
 * styling its rows, its expandable group headers and the buttons behind swipe rows. Only three
 * properties trigger any action in this code. A new ControlItemSource is handed to the list, and a
 * change to ControlType or ControlIsGroupingEnabled makes OnPropertyChanged call ApplyControlType.
 * That method copies ControlType into the static listType, which all instances share, then
 * installs new row and group-header template selectors whose builders call back into this control.
 * OnItemTapped passes a tapped item to ControlItemTappedCommand.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Peldavik.Xamarin.UIControls.ContentViewBase;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Peldavik.Xamarin.UIControls.PELDAVIKControls.PELDAVIKListViewControl
{
    public partial class PeldavikSimpleImageListView : BaseControlContentView
    {
        #region Properties

        /// <summary>
        /// Computed once when the type is initialized. It is the assembly's full name, passed
        /// through Uri.EscapeUriString so that its spaces and other characters outside the URI
        /// grammar are percent-encoded before the name becomes the assembly query value of the
        /// default placeholder path.
        /// </summary>
        private static readonly string AssemblyName = System.Uri.EscapeUriString(typeof(PeldavikSimpleImageListView).Assembly.FullName);

        /// <summary>
        /// Static, so one value is shared by every instance of this control rather than held per
        /// instance. ApplyControlType overwrites it with the ControlType of the instance that ran
        /// it last. Its initial value equals the default of ControlTypeProperty, so the two agree
        /// before any rebuild. The public setter also lets other code change it between rebuilds.
        /// </summary>
        public static PeldavikListViewTypeEnum listType { get; set; } = PeldavikListViewTypeEnum.CircleImageViewCell;
        
        /// <summary>
        /// The default is an embedded-resource URI for the placeholder SVG in this assembly. Static
        /// initializers run in declaration order, so AssemblyName must stay declared above this
        /// field. If it were moved below, it would still be null when this default is built, and
        /// the query would end with an empty assembly value.
        /// </summary>
        public static readonly BindableProperty PlaceHolderImagePathProperty =
            BindableProperty.Create(nameof(PlaceHolderImagePath), typeof(string), typeof(PeldavikSimpleImageListView),
                $"resource://Peldavik.Xamarin.UIControls.Images.placeholder.svg?assembly={AssemblyName}");

        //CornerImage Properties
        public static readonly BindableProperty ControlItemCornerImageHeightProperty =
            BindableProperty.Create(nameof(ControlItemCornerImageHeight), typeof(double), typeof(PeldavikSimpleImageListView),
                PELDAVIKListViewConstants.ListViewCornerImageDefaultHeight);

        /// <summary>
        /// Typed double, defaulting to ListViewCornerImageDefaultWidth, while the height above
        /// defaults to ListViewCornerImageDefaultHeight. The expandable corner and end-corner sizes
        /// reuse the same two constants, so changing a constant moves the default of all three
        /// images at once.
        /// </summary>
        public static readonly BindableProperty ControlItemCornerImageWidthProperty =
            BindableProperty.Create(nameof(ControlItemCornerImageWidth), typeof(double), typeof(PeldavikSimpleImageListView),
                PELDAVIKListViewConstants.ListViewCornerImageDefaultWidth);

        /// <summary>
        /// Defaults to true. Like the other visibility flags here, it is a stored value with no
        /// change callback, so toggling it does not rebuild the templates.
        /// </summary>
        public static readonly BindableProperty ControlItemIsCornerImageVisibleProperty =
            BindableProperty.Create(nameof(ControlItemIsCornerImageVisible), typeof(bool), typeof(PeldavikSimpleImageListView), true);

        /// <summary>
        /// ListViewCornerImageDefaultAspect is also the default of ExpandableCornerImageAspect and
        /// ExpandableEndCornerImageAspect.
        /// </summary>
        public static readonly BindableProperty ControlItemCornerImageAspectProperty =
            BindableProperty.Create(nameof(ControlItemCornerImageAspect), typeof(Aspect), typeof(PeldavikSimpleImageListView),
                PELDAVIKListViewConstants.ListViewCornerImageDefaultAspect);

        /// <summary>
        /// Passes null as the default of a Thickness property. BindingMode.OneWay is written out,
        /// but it is also the mode Create uses when none is given.
        /// </summary>
        public static readonly BindableProperty ControlItemCornerImageMarginProperty =
            BindableProperty.Create(nameof(ControlItemCornerImageMargin), typeof(Thickness), typeof(PeldavikSimpleImageListView),
                null, BindingMode.OneWay);

        /// <summary>
        /// The ListViewCornerImageBackgroundColor constant is shared with
        /// ControlItemBackgroundColor and both expandable image backgrounds, so all four start with
        /// the same color.
        /// </summary>
        public static readonly BindableProperty ControlItemCornerImageBackgroundColorProperty =
            BindableProperty.Create(nameof(ControlItemCornerImageBackgroundColor), typeof(Color), typeof(PeldavikSimpleImageListView),
                PELDAVIKListViewConstants.ListViewCornerImageBackgroundColor);

        // Header Label Properties
        public static readonly BindableProperty ControlItemHeaderLabelBackgroundColorProperty =
            BindableProperty.Create(nameof(ControlItemHeaderLabelBackgroundColor), typeof(Color), typeof(PeldavikSimpleImageListView),
                PELDAVIKListViewConstants.BackgroundColor);

        /// <summary>
        /// Default true, the same as the description label and expandable header flags.
        /// </summary>
        public static readonly BindableProperty ControlItemIsHeaderLabelVisibleProperty =
            BindableProperty.Create(nameof(ControlItemIsHeaderLabelVisible), typeof(bool), typeof(PeldavikSimpleImageListView), true);

        /// <summary>
        /// No default is passed, so the value is null until set. The description and expandable
        /// header font families are declared the same way.
        /// </summary>
        public static readonly BindableProperty ControlItemHeaderLabelFontFamilyProperty =
            BindableProperty.Create(nameof(ControlItemHeaderLabelFontFamily), typeof(string), typeof(PeldavikSimpleImageListView));

        /// <summary>
        /// Defaults to Bold, matching the expandable header and both swipe buttons.
        /// </summary>
        public static readonly BindableProperty ControlItemHeaderLabelFontAttributesProperty =
            BindableProperty.Create(nameof(ControlItemHeaderLabelFontAttributes), typeof(FontAttributes), typeof(PeldavikSimpleImageListView),
                FontAttributes.Bold);

        /// <summary>
        /// Stored as int with HeaderFontSize as the default. The expandable header size is also an
        /// int but defaults to a literal 20, so the two sizes can differ out of the box.
        /// </summary>
        public static readonly BindableProperty ControlItemHeaderLabelFontSizeProperty =
            BindableProperty.Create(nameof(ControlItemHeaderLabelFontSize), typeof(int), typeof(PeldavikSimpleImageListView),
                PELDAVIKListViewConstants.HeaderFontSize);

        /// <summary>
        /// HeaderTextColor is also the default of ExpandableHeaderLabelTextColor.
        /// </summary>
        public static readonly BindableProperty ControlItemHeaderLabelTextColorProperty =
            BindableProperty.Create(nameof(ControlItemHeaderLabelTextColor), typeof(Color), typeof(PeldavikSimpleImageListView),
                PELDAVIKListViewConstants.HeaderTextColor);

        /// <summary>
        /// HeaderMaxLines is also the default of ExpandableHeaderLabelMaxLines. Both are plain ints
        /// with no validate callback, so zero or negative values are stored as given.
        /// </summary>
        public static readonly BindableProperty ControlItemHeaderLabelMaxLinesProperty =
            BindableProperty.Create(nameof(ControlItemHeaderLabelMaxLines), typeof(int), typeof(PeldavikSimpleImageListView),
                PELDAVIKListViewConstants.HeaderMaxLines);

        /// <summary>
        /// ListViewLineBreakMode is the shared default for the header, description and expandable
        /// header line break modes.
        /// </summary>
        public static readonly BindableProperty ControlItemHeaderLabelLineBreakModeProperty =
            BindableProperty.Create(nameof(ControlItemHeaderLabelLineBreakMode), typeof(LineBreakMode), typeof(PeldavikSimpleImageListView),
                PELDAVIKListViewConstants.ListViewLineBreakMode);

        // Description Label Properties
        public static readonly BindableProperty ControlItemDescriptionLabelBackgroundColorProperty =
            BindableProperty.Create(nameof(ControlItemDescriptionLabelBackgroundColor), typeof(Color), typeof(PeldavikSimpleImageListView),
                PELDAVIKListViewConstants.BackgroundColor);

        /// <summary>
        /// Null default, as for the header font family.
        /// </summary>
        public static readonly BindableProperty ControlItemDescriptionLabelFontFamilyProperty =
            BindableProperty.Create(nameof(ControlItemDescriptionLabelFontFamily), typeof(string), typeof(PeldavikSimpleImageListView));

        /// <summary>
        /// Default true. Hiding the description leaves the header flag as it is.
        /// </summary>
        public static readonly BindableProperty ControlItemIsDescriptionLabelVisibleProperty =
            BindableProperty.Create(nameof(ControlItemIsDescriptionLabelVisible), typeof(bool), typeof(PeldavikSimpleImageListView), true);

        /// <summary>
        /// The header label's attributes default to Bold, but the description's default comes from
        /// a constant in PELDAVIKListViewConstants.
        /// </summary>
        public static readonly BindableProperty ControlItemDescriptionLabelFontAttributesProperty =
            BindableProperty.Create(nameof(ControlItemDescriptionLabelFontAttributes), typeof(FontAttributes),
                typeof(PeldavikSimpleImageListView), PELDAVIKListViewConstants.ListViewDescriptionFontAttribues);

        /// <summary>
        /// Int default from DescriptionFontSize, a separate constant from the header size.
        /// </summary>
        public static readonly BindableProperty ControlItemDescriptionLabelFontSizeProperty =
            BindableProperty.Create(nameof(ControlItemDescriptionLabelFontSize), typeof(int), typeof(PeldavikSimpleImageListView),
                PELDAVIKListViewConstants.DescriptionFontSize);

        /// <summary>
        /// DescriptionTextColor is the default of this property only, among those declared here.
        /// </summary>
        public static readonly BindableProperty ControlItemDescriptionLabelTextColorProperty =
            BindableProperty.Create(nameof(ControlItemDescriptionLabelTextColor), typeof(Color), typeof(PeldavikSimpleImageListView),
                PELDAVIKListViewConstants.DescriptionTextColor);

        /// <summary>
        /// A plain int from DescriptionMaxLines, stored without a validate callback.
        /// </summary>
        public static readonly BindableProperty ControlItemDescriptionLabelMaxLinesProperty =
            BindableProperty.Create(nameof(ControlItemDescriptionLabelMaxLines), typeof(int), typeof(PeldavikSimpleImageListView),
                PELDAVIKListViewConstants.DescriptionMaxLines);

        /// <summary>
        /// Uses the same default constant as the header's line break mode.
        /// </summary>
        public static readonly BindableProperty ControlItemDescriptionLabelLineBreakModeProperty =
            BindableProperty.Create(nameof(ControlItemDescriptionLabelLineBreakMode), typeof(LineBreakMode), typeof(PeldavikSimpleImageListView),
                PELDAVIKListViewConstants.ListViewLineBreakMode);

        //Frame Properties
        public static readonly BindableProperty ControlItemIsFrameHasShadowProperty =
            BindableProperty.Create(nameof(ControlItemIsFrameHasShadow), typeof(bool),
                typeof(PeldavikSimpleImageListView), false);

        /// <summary>
        /// An int that defaults to 0. ExpandableFrameCornerRadius is declared the same way for the
        /// expandable frames.
        /// </summary>
        public static readonly BindableProperty ControlItemCornerRadiusProperty =
            BindableProperty.Create(nameof(ControlItemCornerRadius), typeof(int),
                typeof(PeldavikSimpleImageListView), 0);

        /// <summary>
        /// Defaults to the BackgroundColor constant, the same one the header, description and
        /// expandable header labels use for their backgrounds, so by default the border color
        /// equals those label backgrounds.
        /// </summary>
        public static readonly BindableProperty ControlItemBorderColorProperty =
            BindableProperty.Create(nameof(ControlItemBorderColor), typeof(Color), typeof(PeldavikSimpleImageListView),
                PELDAVIKListViewConstants.BackgroundColor);


        // ListView Properties
        public static readonly BindableProperty ControlTypeProperty =
            BindableProperty.Create(nameof(ControlType), typeof(PeldavikListViewTypeEnum), typeof(PeldavikSimpleImageListView),
                PeldavikListViewTypeEnum.CircleImageViewCell);

        /// <summary>
        /// The default comes from HasUnevenRowsDefault. Changing the property starts no rebuild.
        /// </summary>
        public static readonly BindableProperty ControlHasUnevenRowsProperty =
            BindableProperty.Create(nameof(ControlHasUnevenRows), typeof(bool), typeof(PeldavikSimpleImageListView),
                PELDAVIKListViewConstants.HasUnevenRowsDefault);

        /// <summary>
        /// Shares its default constant with the corner image backgrounds.
        /// </summary>
        public static readonly BindableProperty ControlItemBackgroundColorProperty =
            BindableProperty.Create(nameof(ControlItemBackgroundColor), typeof(Color), typeof(PeldavikSimpleImageListView),
                PELDAVIKListViewConstants.ListViewCornerImageBackgroundColor);

        /// <summary>
        /// Null default, like ControlItemPadding and the two expandable thickness properties.
        /// </summary>
        public static readonly BindableProperty ControlItemMarginProperty =
            BindableProperty.Create(nameof(ControlItemMargin), typeof(Thickness), typeof(PeldavikSimpleImageListView),
                null);

        /// <summary>
        /// Null default, set independently of ControlItemMargin.
        /// </summary>
        public static readonly BindableProperty ControlItemPaddingProperty =
            BindableProperty.Create(nameof(ControlItemPadding), typeof(Thickness), typeof(PeldavikSimpleImageListView),
                null);

        /// <summary>
        /// Starts enabled. ControlIsRefreshing, declared next, starts false.
        /// </summary>
        public static readonly BindableProperty ControlIsPullToRefreshEnabledProperty =
            BindableProperty.Create(nameof(ControlIsPullToRefreshEnabled), typeof(bool), typeof(PeldavikSimpleImageListView),
                true);

        /// <summary>
        /// A stored flag with no change callback, so flipping it runs nothing in this class.
        /// </summary>
        public static readonly BindableProperty ControlIsRefreshingProperty =
            BindableProperty.Create(nameof(ControlIsRefreshing), typeof(bool), typeof(PeldavikSimpleImageListView), false);

        /// <summary>
        /// Runs on pull-to-refresh. XAML needs both the field named after the property
        /// (ControlRefreshCommandProperty) and the registered name ControlRefreshCommand.
        /// </summary>
        public static readonly BindableProperty ControlRefreshCommandProperty =
            BindableProperty.Create(nameof(ControlRefreshCommand), typeof(System.Windows.Input.ICommand), typeof(PeldavikSimpleImageListView),
                null);

        /// <summary>
        /// The only property here with a change callback. ItemSourceChanged runs only after the
        /// stored value really changes, so the initial null default, or assigning the same
        /// collection again, never reaches simpleListView through it. Example: setting list A and
        /// then list B calls it twice, and the list ends up showing B; setting A twice in a row
        /// calls it once. The validate argument is null, so any IEnumerable, including null, is
        /// accepted.
        /// </summary>
        public static readonly BindableProperty ControlItemSourceProperty =
            BindableProperty.Create(nameof(ControlItemSource), typeof(IEnumerable), typeof(PeldavikSimpleImageListView),
                null, BindingMode.OneWay, null, ItemSourceChanged);
        #endregion

        #region ExpandableView Properties

        /// <summary>
        /// Default true, like ExpandableIsCornerImageVisible. The end-corner and corner images are
        /// switched separately.
        /// </summary>
        public static readonly BindableProperty ExpandableIsEndCornerImageVisibleProperty =
            BindableProperty.Create(nameof(ExpandableIsEndCornerImageVisible), typeof(bool), typeof(PeldavikSimpleImageListView), true);

        /// <summary>
        /// Uses the same default constant as the other corner image backgrounds.
        /// </summary>
        public static readonly BindableProperty ExpandableEndCornerImageBackgroundColorProperty =
            BindableProperty.Create(nameof(ExpandableEndCornerImageBackgroundColor), typeof(Color), typeof(PeldavikSimpleImageListView),
                PELDAVIKListViewConstants.ListViewCornerImageBackgroundColor);

        /// <summary>
        /// Declared among the expandable properties, but OnPropertyChanged watches it as it watches
        /// ControlType. It defaults to false, so setting false on a new control raises no change
        /// and causes no rebuild.
        /// </summary>
        public static readonly BindableProperty ControlIsGroupingEnabledProperty =
            BindableProperty.Create(nameof(ControlIsGroupingEnabled), typeof(bool), typeof(PeldavikSimpleImageListView), false);

        /// <summary>
        /// Default true. It is separate from the end-corner flag, so either image can be hidden
        /// alone.
        /// </summary>
        public static readonly BindableProperty ExpandableIsCornerImageVisibleProperty =
            BindableProperty.Create(nameof(ExpandableIsCornerImageVisible), typeof(bool), typeof(PeldavikSimpleImageListView), true);

        public static readonly BindableProperty ExpandableCornerImageBackgroundColorProperty =
            BindableProperty.Create(nameof(ExpandableCornerImageBackgroundColor), typeof(Color), typeof(PeldavikSimpleImageListView),
                PELDAVIKListViewConstants.ListViewCornerImageBackgroundColor);

        /// <summary>
        /// Both expandable aspects start from the default aspect constant of the plain rows.
        /// </summary>
        public static readonly BindableProperty ExpandableCornerImageAspectProperty =
            BindableProperty.Create(nameof(ExpandableCornerImageAspect), typeof(Aspect), typeof(PeldavikSimpleImageListView),
                PELDAVIKListViewConstants.ListViewCornerImageDefaultAspect);

        public static readonly BindableProperty ExpandableEndCornerImageAspectProperty =
            BindableProperty.Create(nameof(ExpandableEndCornerImageAspect), typeof(Aspect), typeof(PeldavikSimpleImageListView),
                PELDAVIKListViewConstants.ListViewCornerImageDefaultAspect);

        /// <summary>
        /// The expandable corner and end-corner sizes have their own properties but the same
        /// defaults as the plain corner image.
        /// </summary>
        public static readonly BindableProperty ExpandableCornerImageHeightProperty =
            BindableProperty.Create(nameof(ExpandableCornerImageHeight), typeof(double), typeof(PeldavikSimpleImageListView),
                PELDAVIKListViewConstants.ListViewCornerImageDefaultHeight);

        public static readonly BindableProperty ExpandableEndCornerImageHeightProperty =
            BindableProperty.Create(nameof(ExpandableEndCornerImageHeight), typeof(double), typeof(PeldavikSimpleImageListView),
                PELDAVIKListViewConstants.ListViewCornerImageDefaultHeight);

        /// <summary>
        /// Independent of ControlItemCornerImageWidth, though both start from
        /// ListViewCornerImageDefaultWidth.
        /// </summary>
        public static readonly BindableProperty ExpandableCornerImageWidthProperty =
            BindableProperty.Create(nameof(ExpandableCornerImageWidth), typeof(double), typeof(PeldavikSimpleImageListView),
                PELDAVIKListViewConstants.ListViewCornerImageDefaultWidth);
        public static readonly BindableProperty ExpandableEndCornerImageWidthProperty =
            BindableProperty.Create(nameof(ExpandableEndCornerImageWidth), typeof(double), typeof(PeldavikSimpleImageListView),
                PELDAVIKListViewConstants.ListViewCornerImageDefaultWidth);

        public static readonly BindableProperty ExpandableIsHeaderLabelVisibleProperty =
            BindableProperty.Create(nameof(ExpandableIsHeaderLabelVisible), typeof(bool), typeof(PeldavikSimpleImageListView), true);

        public static readonly BindableProperty ExpandableHeaderLabelMaxLinesProperty =
            BindableProperty.Create(nameof(ExpandableHeaderLabelMaxLines), typeof(int), typeof(PeldavikSimpleImageListView),
                PELDAVIKListViewConstants.HeaderMaxLines);

        public static readonly BindableProperty ExpandableHeaderLabelLineBreakModeProperty =
            BindableProperty.Create(nameof(ExpandableHeaderLabelLineBreakMode), typeof(LineBreakMode), typeof(PeldavikSimpleImageListView),
                PELDAVIKListViewConstants.ListViewLineBreakMode);

        public static readonly BindableProperty ExpandableHeaderLabelTextColorProperty =
            BindableProperty.Create(nameof(ExpandableHeaderLabelTextColor), typeof(Color), typeof(PeldavikSimpleImageListView),
                PELDAVIKListViewConstants.HeaderTextColor);

        /// <summary>
        /// A literal default, so changing HeaderFontSize does not move it.
        /// </summary>
        public static readonly BindableProperty ExpandableHeaderLabelFontSizeProperty =
            BindableProperty.Create(nameof(ExpandableHeaderLabelFontSize), typeof(int), typeof(PeldavikSimpleImageListView), 20);

        public static readonly BindableProperty ExpandableHeaderLabelFontAttributesProperty =
            BindableProperty.Create(nameof(ExpandableHeaderLabelFontAttributes), typeof(FontAttributes), typeof(PeldavikSimpleImageListView),
                FontAttributes.Bold);

        public static readonly BindableProperty ExpandableHeaderLabelBackgroundColorProperty =
            BindableProperty.Create(nameof(ExpandableHeaderLabelBackgroundColor), typeof(Color), typeof(PeldavikSimpleImageListView),
                PELDAVIKListViewConstants.BackgroundColor);

        /// <summary>
        /// Null default, as for the two font families of the plain rows.
        /// </summary>
        public static readonly BindableProperty ExpandableHeaderLabelFontFamilyProperty =
            BindableProperty.Create(nameof(ExpandableHeaderLabelFontFamily), typeof(string), typeof(PeldavikSimpleImageListView));

        /// <summary>
        /// Defaults to White, a literal, while the expandable header label background defaults to
        /// the BackgroundColor constant.
        /// </summary>
        public static readonly BindableProperty ExpandableHeaderCellBackgroundColorProperty =
            BindableProperty.Create(nameof(ExpandableHeaderCellBackgroundColor), typeof(Color), typeof(PeldavikSimpleImageListView), Color.White);

        /// <summary>
        /// Null default, like ExpandableItemPadding below.
        /// </summary>
        public static readonly BindableProperty ExpandableItemMarginProperty =
            BindableProperty.Create(nameof(ExpandableItemMargin), typeof(Thickness), typeof(PeldavikSimpleImageListView),
                null);

        public static readonly BindableProperty ExpandableItemPaddingProperty =
            BindableProperty.Create(nameof(ExpandableItemPadding), typeof(Thickness), typeof(PeldavikSimpleImageListView),
                null);

        /// <summary>
        /// An int that defaults to 70. It sits in this region but carries the Control prefix of the
        /// list-wide properties.
        /// </summary>
        public static readonly BindableProperty ControlRowHeightProperty =
            BindableProperty.Create(nameof(ControlRowHeight), typeof(int), typeof(PeldavikSimpleImageListView), 70);

        /// <summary>
        /// The expandable frame flags default to visible and without shadow, with a corner radius
        /// of 0.
        /// </summary>
        public static readonly BindableProperty ExpandableIsFrameVisibleProperty =
            BindableProperty.Create(nameof(ExpandableIsFrameVisible), typeof(bool), typeof(PeldavikSimpleImageListView), true);

        /// <summary>
        /// Default false, matching ControlItemIsFrameHasShadow.
        /// </summary>
        public static readonly BindableProperty ExpandableIsFrameHasShadowProperty =
            BindableProperty.Create(nameof(ExpandableIsFrameHasShadow), typeof(bool), typeof(PeldavikSimpleImageListView), false);

        public static readonly BindableProperty ExpandableFrameCornerRadiusProperty =
            BindableProperty.Create(nameof(ExpandableFrameCornerRadius), typeof(int), typeof(PeldavikSimpleImageListView), 0);

        /// <summary>
        /// Defaults to Green, a literal, while ControlItemBorderColor defaults to the
        /// BackgroundColor constant.
        /// </summary>
        public static readonly BindableProperty ExpandableFrameBorderColorProperty =
            BindableProperty.Create(nameof(ExpandableFrameBorderColor), typeof(Color), typeof(PeldavikSimpleImageListView), Color.Green);
        #endregion

        /// <summary>
        /// The primary and secondary swipe button widths are ints that both default to 100.
        /// </summary>
        public static readonly BindableProperty SwipePrimaryButtonWidthProperty =
            BindableProperty.Create(nameof(SwipePrimaryButtonWidth), typeof(int), typeof(PeldavikSimpleImageListView), 100);

        public static readonly BindableProperty SwipeSecondaryButtonWidthProperty =
            BindableProperty.Create(nameof(SwipeSecondaryButtonWidth), typeof(int), typeof(PeldavikSimpleImageListView), 100);

        /// <summary>
        /// Both swipe button backgrounds default to White, and both text colors default to Red.
        /// </summary>
        public static readonly BindableProperty SwipePrimaryButtonBackgroundColorProperty =
            BindableProperty.Create(nameof(SwipePrimaryButtonBackgroundColor), typeof(Color), typeof(PeldavikSimpleImageListView), Color.White);

        public static readonly BindableProperty SwipeSecondaryButtonBackgroundColorProperty =
            BindableProperty.Create(nameof(SwipeSecondaryButtonBackgroundColor), typeof(Color), typeof(PeldavikSimpleImageListView), Color.White);

        public static readonly BindableProperty SwipePrimaryButtonTextColorProperty =
            BindableProperty.Create(nameof(SwipePrimaryButtonTextColor), typeof(Color), typeof(PeldavikSimpleImageListView), Color.Red);

        public static readonly BindableProperty SwipeSecondaryButtonTextColorProperty =
            BindableProperty.Create(nameof(SwipeSecondaryButtonTextColor), typeof(Color), typeof(PeldavikSimpleImageListView), Color.Red);

        /// <summary>
        /// The two button texts default to the literals opt 1 and opt 2 until set.
        /// </summary>
        public static readonly BindableProperty SwipePrimaryButtonTextProperty =
            BindableProperty.Create(nameof(SwipePrimaryButtonText), typeof(string), typeof(PeldavikSimpleImageListView), "opt 1");

        public static readonly BindableProperty SwipeSecondaryButtonTextProperty =
            BindableProperty.Create(nameof(SwipeSecondaryButtonText), typeof(string), typeof(PeldavikSimpleImageListView), "opt 2");

        /// <summary>
        /// Both swipe buttons default to Bold text.
        /// </summary>
        public static readonly BindableProperty SwipeSecondaryButtonFontAttributesProperty =
            BindableProperty.Create(nameof(SwipeSecondaryButtonFontAttributes), typeof(FontAttributes), typeof(PeldavikSimpleImageListView),
                FontAttributes.Bold);

        public static readonly BindableProperty SwipePrimaryButtonFontAttributesProperty =
            BindableProperty.Create(nameof(SwipePrimaryButtonFontAttributes), typeof(FontAttributes), typeof(PeldavikSimpleImageListView),
                FontAttributes.Bold);

        /// <summary>
        /// Null until bound, like the secondary command below.
        /// </summary>
        public static readonly BindableProperty SwipePrimaryButtonClickedCommandProperty =
            BindableProperty.Create(nameof(SwipePrimaryButtonClickedCommand), typeof(System.Windows.Input.ICommand), typeof(PeldavikSimpleImageListView),
                null);

        public static readonly BindableProperty SwipeSecondaryButtonClickedCommandProperty =
            BindableProperty.Create(nameof(SwipeSecondaryButtonClickedCommand), typeof(System.Windows.Input.ICommand), typeof(PeldavikSimpleImageListView),
                null);

        /// <summary>
        /// OnItemTapped executes this with the tapped item as its parameter.
        /// </summary>
        public static readonly BindableProperty ControlItemTappedCommandProperty =
            BindableProperty.Create(nameof(ControlItemTappedCommand), typeof(System.Windows.Input.ICommand), typeof(PeldavikSimpleImageListView),
                null);

        public static readonly BindableProperty ExpandableImageTappedCommandProperty =
            BindableProperty.Create(nameof(ExpandableImageTappedCommand), typeof(System.Windows.Input.ICommand), typeof(PeldavikSimpleImageListView),
                null);

        #region Rows

        /// <summary>
        /// Background of the expandable group headers.
        /// </summary>
        public static readonly BindableProperty ExpandableItemBackgroundColorProperty =
            BindableProperty.Create(nameof(ExpandableItemBackgroundColor), typeof(Color), typeof(PeldavikSimpleImageListView), Color.Transparent);

        /// <summary>
        /// Reads Transparent until a color is set.
        /// </summary>
        public Color ExpandableItemBackgroundColor
        {
            get => (Color)GetValue(ExpandableItemBackgroundColorProperty);
            set => SetValue(ExpandableItemBackgroundColorProperty, value);
        }

        /// <summary>
        /// The list of the XAML, under the name the row code uses.
        /// </summary>
        private PeldavikListView ListView => simpleListView;

        /// <summary>
        /// Hands a new items source to the list.
        /// </summary>
        private static void ItemSourceChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((PeldavikSimpleImageListView)bindable).simpleListView.ItemsSource = (IEnumerable)newValue;
        }

        /// <summary>
        /// Runs after any bindable property of this control, inherited ones included, changes
        /// value, because BindableObject calls this method virtually. Example: switching
        /// ControlType from CircleImageViewCell to SwipeListViewCell calls ApplyControlType once,
        /// while setting ControlItemSource or a color rebuilds nothing here.
        /// </summary>
        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // The base version runs first, for every property name, before any rebuild.
            base.OnPropertyChanged(propertyName);
            // Compared through nameof, so renaming either property keeps this check in step. A
            // null name matches neither property and only reaches the base call.
            if (propertyName == nameof(ControlType) || propertyName == nameof(ControlIsGroupingEnabled))
            {
                // Both triggers produce the same rebuild, because ApplyControlType reads
                // ControlType but not ControlIsGroupingEnabled. Toggling grouping therefore
                // rebuilds even when ControlType stays the same, for example CornerImageViewCell
                // before and after.
                ApplyControlType();
            }
        }

        /// <summary>
        /// Rows of the chosen cell type (the template selectors read listType); group headers
        /// for the expandable list.
        /// </summary>
        private void ApplyControlType()
        {
            // ControlType is read once per rebuild; later changes come back through
            // OnPropertyChanged. Example: if one control set to ExpandableViewCell rebuilds, and
            // then a second control set to SwipeListViewCell rebuilds, listType ends as
            // SwipeListViewCell for both.
            listType = ControlType;
            // Each rebuild gets a new loader. Its parentValues holds simpleListView first and this
            // control second, and its root is this control. Its LoadDataTemplate builds each swipe
            // row.
            var swipeCellLoader = new CellTemplateLoader { parentValues = new object[] { simpleListView, this }, root = this };
            // A list that retains its cells refuses a new template over a selector: clear the last one first.
            simpleListView.ClearValue(PeldavikListView.ItemTemplateProperty);
            // Circle and square rows both depend on simpleListView.LoadDataTemplate. The circle
            // template captures the delegate as it is now, while LoadSquareRow reads it again for
            // every row, so a later replacement changes only square rows. When the delegate is
            // null, both slots stay null and only SwipeCircleImage gets a template.
            simpleListView.ItemTemplate = new ImageDataTemplateSelector
            {
                CircleImage = simpleListView.LoadDataTemplate == null ? null : new DataTemplate(simpleListView.LoadDataTemplate),
                SquareImage = simpleListView.LoadDataTemplate == null ? null : new DataTemplate(LoadSquareRow),
                SwipeCircleImage = new DataTemplate(swipeCellLoader.LoadDataTemplate)
            };
            // Replaced on every rebuild, whether grouping is on or off. Each header slot gets its
            // own CreateExpandableHeaderTemplate result rather than sharing one template.
            simpleListView.GroupHeaderTemplate = new HeaderDataTemplateSelector
            {
                CircleHeader = CreateExpandableHeaderTemplate(),
                SquareHeader = CreateExpandableHeaderTemplate()
            };
        }

        /// <summary>
        /// The square row: the circle row without its circle transformation.
        /// </summary>
        private object LoadSquareRow()
        {
            // The cast throws InvalidCastException if the loader returns anything other than a
            // ViewCell, so LoadDataTemplate must build ViewCell rows. It is called once per square
            // row.
            var cell = (ViewCell)simpleListView.LoadDataTemplate();
            // Looks up the CachedImage named imageCorner in the name scope of the cell just built
            // and empties its Transformations. A cell without that name yields null here, and the
            // Clear call then throws NullReferenceException.
            cell.FindByName<FFImageLoading.Forms.CachedImage>("imageCorner").Transformations.Clear();
            // Returned as object because the loader delegate that DataTemplate takes is a
            // Func<object>.
            return cell;
        }

        /// <summary>
        /// Handles the list's item taps. The tapped item itself, not its index, becomes the command
        /// parameter. With no command bound the tap does nothing, and CanExecute is not checked
        /// before Execute.
        /// </summary>
        private void OnItemTapped(object sender, ItemTappedEventArgs e)
        {
            ControlItemTappedCommand?.Execute(e.Item);
        }

        /// <summary>
        /// Builds the swipe rows (SideActionBarCell).
        /// </summary>
        private sealed partial class CellTemplateLoader
        {
            /// <summary>
            /// ApplyControlType fills this as index 0 simpleListView and index 1 this control.
            /// </summary>
            internal object[] parentValues;
            /// <summary>
            /// Set to the control that created the loader.
            /// </summary>
            internal PeldavikSimpleImageListView root;
        }

        /// <summary>
        /// Builds the swipe options behind a swipe row.
        /// </summary>
        private sealed class ContextTemplateLoader
        {
            /// <summary>
            /// Has the same two fields as CellTemplateLoader. LoadDataTemplate below reads root
            /// only.
            /// </summary>
            internal object[] parentValues;
            /// <summary>
            /// The control whose CreateSwipeOptionsTemplate supplies the options.
            /// </summary>
            internal PeldavikSimpleImageListView root;

            /// <summary>
            /// Each call builds a new swipe-options template from root and creates its content, so
            /// each call yields new views. Root must be set before the first call, or the call
            /// throws NullReferenceException.
            /// </summary>
            internal object LoadDataTemplate() => root.CreateSwipeOptionsTemplate().CreateContent();
        }

        #endregion

        #region Property wrappers

        /// <summary>
        /// Returns the embedded placeholder URI until a path is set. Assigning null stores null
        /// rather than restoring that default; calling ClearValue on PlaceHolderImagePathProperty
        /// brings the default back.
        /// </summary>
        public string PlaceHolderImagePath
        {
            get => (string)GetValue(PlaceHolderImagePathProperty);
            set => SetValue(PlaceHolderImagePathProperty, value);
        }

        public double ControlItemCornerImageHeight
        {
            get => (double)GetValue(ControlItemCornerImageHeightProperty);
            set => SetValue(ControlItemCornerImageHeightProperty, value);
        }

        public double ControlItemCornerImageWidth
        {
            get => (double)GetValue(ControlItemCornerImageWidthProperty);
            set => SetValue(ControlItemCornerImageWidthProperty, value);
        }

        public bool ControlItemIsCornerImageVisible
        {
            get => (bool)GetValue(ControlItemIsCornerImageVisibleProperty);
            set => SetValue(ControlItemIsCornerImageVisibleProperty, value);
        }

        public Aspect ControlItemCornerImageAspect
        {
            get => (Aspect)GetValue(ControlItemCornerImageAspectProperty);
            set => SetValue(ControlItemCornerImageAspectProperty, value);
        }

        public Thickness ControlItemCornerImageMargin
        {
            get => (Thickness)GetValue(ControlItemCornerImageMarginProperty);
            set => SetValue(ControlItemCornerImageMarginProperty, value);
        }

        public Color ControlItemCornerImageBackgroundColor
        {
            get => (Color)GetValue(ControlItemCornerImageBackgroundColorProperty);
            set => SetValue(ControlItemCornerImageBackgroundColorProperty, value);
        }

        public Color ControlItemHeaderLabelBackgroundColor
        {
            get => (Color)GetValue(ControlItemHeaderLabelBackgroundColorProperty);
            set => SetValue(ControlItemHeaderLabelBackgroundColorProperty, value);
        }

        public bool ControlItemIsHeaderLabelVisible
        {
            get => (bool)GetValue(ControlItemIsHeaderLabelVisibleProperty);
            set => SetValue(ControlItemIsHeaderLabelVisibleProperty, value);
        }

        public string ControlItemHeaderLabelFontFamily
        {
            get => (string)GetValue(ControlItemHeaderLabelFontFamilyProperty);
            set => SetValue(ControlItemHeaderLabelFontFamilyProperty, value);
        }

        public FontAttributes ControlItemHeaderLabelFontAttributes
        {
            get => (FontAttributes)GetValue(ControlItemHeaderLabelFontAttributesProperty);
            set => SetValue(ControlItemHeaderLabelFontAttributesProperty, value);
        }

        public int ControlItemHeaderLabelFontSize
        {
            get => (int)GetValue(ControlItemHeaderLabelFontSizeProperty);
            set => SetValue(ControlItemHeaderLabelFontSizeProperty, value);
        }

        public Color ControlItemHeaderLabelTextColor
        {
            get => (Color)GetValue(ControlItemHeaderLabelTextColorProperty);
            set => SetValue(ControlItemHeaderLabelTextColorProperty, value);
        }

        public int ControlItemHeaderLabelMaxLines
        {
            get => (int)GetValue(ControlItemHeaderLabelMaxLinesProperty);
            set => SetValue(ControlItemHeaderLabelMaxLinesProperty, value);
        }

        public LineBreakMode ControlItemHeaderLabelLineBreakMode
        {
            get => (LineBreakMode)GetValue(ControlItemHeaderLabelLineBreakModeProperty);
            set => SetValue(ControlItemHeaderLabelLineBreakModeProperty, value);
        }

        public Color ControlItemDescriptionLabelBackgroundColor
        {
            get => (Color)GetValue(ControlItemDescriptionLabelBackgroundColorProperty);
            set => SetValue(ControlItemDescriptionLabelBackgroundColorProperty, value);
        }

        public string ControlItemDescriptionLabelFontFamily
        {
            get => (string)GetValue(ControlItemDescriptionLabelFontFamilyProperty);
            set => SetValue(ControlItemDescriptionLabelFontFamilyProperty, value);
        }

        public bool ControlItemIsDescriptionLabelVisible
        {
            get => (bool)GetValue(ControlItemIsDescriptionLabelVisibleProperty);
            set => SetValue(ControlItemIsDescriptionLabelVisibleProperty, value);
        }

        public FontAttributes ControlItemDescriptionLabelFontAttributes
        {
            get => (FontAttributes)GetValue(ControlItemDescriptionLabelFontAttributesProperty);
            set => SetValue(ControlItemDescriptionLabelFontAttributesProperty, value);
        }

        public int ControlItemDescriptionLabelFontSize
        {
            get => (int)GetValue(ControlItemDescriptionLabelFontSizeProperty);
            set => SetValue(ControlItemDescriptionLabelFontSizeProperty, value);
        }

        public Color ControlItemDescriptionLabelTextColor
        {
            get => (Color)GetValue(ControlItemDescriptionLabelTextColorProperty);
            set => SetValue(ControlItemDescriptionLabelTextColorProperty, value);
        }

        public int ControlItemDescriptionLabelMaxLines
        {
            get => (int)GetValue(ControlItemDescriptionLabelMaxLinesProperty);
            set => SetValue(ControlItemDescriptionLabelMaxLinesProperty, value);
        }

        public LineBreakMode ControlItemDescriptionLabelLineBreakMode
        {
            get => (LineBreakMode)GetValue(ControlItemDescriptionLabelLineBreakModeProperty);
            set => SetValue(ControlItemDescriptionLabelLineBreakModeProperty, value);
        }

        public bool ControlItemIsFrameHasShadow
        {
            get => (bool)GetValue(ControlItemIsFrameHasShadowProperty);
            set => SetValue(ControlItemIsFrameHasShadowProperty, value);
        }

        public int ControlItemCornerRadius
        {
            get => (int)GetValue(ControlItemCornerRadiusProperty);
            set => SetValue(ControlItemCornerRadiusProperty, value);
        }

        public Color ControlItemBorderColor
        {
            get => (Color)GetValue(ControlItemBorderColorProperty);
            set => SetValue(ControlItemBorderColorProperty, value);
        }

        /// <summary>
        /// Assigning a value different from the current one reruns ApplyControlType through
        /// OnPropertyChanged. Example: on a new control, setting CircleImageViewCell, which is
        /// already the default, changes nothing, so that assignment installs no templates.
        /// </summary>
        public PeldavikListViewTypeEnum ControlType
        {
            get => (PeldavikListViewTypeEnum)GetValue(ControlTypeProperty);
            set => SetValue(ControlTypeProperty, value);
        }

        /// <summary>
        /// Only stored here; changing it triggers no rebuild in this class.
        /// </summary>
        public bool ControlHasUnevenRows
        {
            get => (bool)GetValue(ControlHasUnevenRowsProperty);
            set => SetValue(ControlHasUnevenRowsProperty, value);
        }

        public Color ControlItemBackgroundColor
        {
            get => (Color)GetValue(ControlItemBackgroundColorProperty);
            set => SetValue(ControlItemBackgroundColorProperty, value);
        }

        public Thickness ControlItemMargin
        {
            get => (Thickness)GetValue(ControlItemMarginProperty);
            set => SetValue(ControlItemMarginProperty, value);
        }

        public Thickness ControlItemPadding
        {
            get => (Thickness)GetValue(ControlItemPaddingProperty);
            set => SetValue(ControlItemPaddingProperty, value);
        }

        public bool ControlIsPullToRefreshEnabled
        {
            get => (bool)GetValue(ControlIsPullToRefreshEnabledProperty);
            set => SetValue(ControlIsPullToRefreshEnabledProperty, value);
        }

        /// <summary>
        /// Read and written like any stored flag; no method in this class changes it.
        /// </summary>
        public bool ControlIsRefreshing
        {
            get => (bool)GetValue(ControlIsRefreshingProperty);
            set => SetValue(ControlIsRefreshingProperty, value);
        }

        public System.Windows.Input.ICommand ControlRefreshCommand
        {
            get => (System.Windows.Input.ICommand)GetValue(ControlRefreshCommandProperty);
            set => SetValue(ControlRefreshCommandProperty, value);
        }

        /// <summary>
        /// Assigning a new collection reaches simpleListView.ItemsSource through ItemSourceChanged.
        /// Items added to or removed from the same collection never pass through this setter.
        /// </summary>
        public IEnumerable ControlItemSource
        {
            get => (IEnumerable)GetValue(ControlItemSourceProperty);
            set => SetValue(ControlItemSourceProperty, value);
        }

        public bool ExpandableIsEndCornerImageVisible
        {
            get => (bool)GetValue(ExpandableIsEndCornerImageVisibleProperty);
            set => SetValue(ExpandableIsEndCornerImageVisibleProperty, value);
        }

        public Color ExpandableEndCornerImageBackgroundColor
        {
            get => (Color)GetValue(ExpandableEndCornerImageBackgroundColorProperty);
            set => SetValue(ExpandableEndCornerImageBackgroundColorProperty, value);
        }

        /// <summary>
        /// Changing it reruns ApplyControlType exactly as ControlType does.
        /// </summary>
        public bool ControlIsGroupingEnabled
        {
            get => (bool)GetValue(ControlIsGroupingEnabledProperty);
            set => SetValue(ControlIsGroupingEnabledProperty, value);
        }

        public bool ExpandableIsCornerImageVisible
        {
            get => (bool)GetValue(ExpandableIsCornerImageVisibleProperty);
            set => SetValue(ExpandableIsCornerImageVisibleProperty, value);
        }

        public Color ExpandableCornerImageBackgroundColor
        {
            get => (Color)GetValue(ExpandableCornerImageBackgroundColorProperty);
            set => SetValue(ExpandableCornerImageBackgroundColorProperty, value);
        }

        public Aspect ExpandableCornerImageAspect
        {
            get => (Aspect)GetValue(ExpandableCornerImageAspectProperty);
            set => SetValue(ExpandableCornerImageAspectProperty, value);
        }

        public Aspect ExpandableEndCornerImageAspect
        {
            get => (Aspect)GetValue(ExpandableEndCornerImageAspectProperty);
            set => SetValue(ExpandableEndCornerImageAspectProperty, value);
        }

        public double ExpandableCornerImageHeight
        {
            get => (double)GetValue(ExpandableCornerImageHeightProperty);
            set => SetValue(ExpandableCornerImageHeightProperty, value);
        }

        public double ExpandableEndCornerImageHeight
        {
            get => (double)GetValue(ExpandableEndCornerImageHeightProperty);
            set => SetValue(ExpandableEndCornerImageHeightProperty, value);
        }

        public double ExpandableCornerImageWidth
        {
            get => (double)GetValue(ExpandableCornerImageWidthProperty);
            set => SetValue(ExpandableCornerImageWidthProperty, value);
        }

        public double ExpandableEndCornerImageWidth
        {
            get => (double)GetValue(ExpandableEndCornerImageWidthProperty);
            set => SetValue(ExpandableEndCornerImageWidthProperty, value);
        }

        public bool ExpandableIsHeaderLabelVisible
        {
            get => (bool)GetValue(ExpandableIsHeaderLabelVisibleProperty);
            set => SetValue(ExpandableIsHeaderLabelVisibleProperty, value);
        }

        public int ExpandableHeaderLabelMaxLines
        {
            get => (int)GetValue(ExpandableHeaderLabelMaxLinesProperty);
            set => SetValue(ExpandableHeaderLabelMaxLinesProperty, value);
        }

        public LineBreakMode ExpandableHeaderLabelLineBreakMode
        {
            get => (LineBreakMode)GetValue(ExpandableHeaderLabelLineBreakModeProperty);
            set => SetValue(ExpandableHeaderLabelLineBreakModeProperty, value);
        }

        public Color ExpandableHeaderLabelTextColor
        {
            get => (Color)GetValue(ExpandableHeaderLabelTextColorProperty);
            set => SetValue(ExpandableHeaderLabelTextColorProperty, value);
        }

        public int ExpandableHeaderLabelFontSize
        {
            get => (int)GetValue(ExpandableHeaderLabelFontSizeProperty);
            set => SetValue(ExpandableHeaderLabelFontSizeProperty, value);
        }

        public FontAttributes ExpandableHeaderLabelFontAttributes
        {
            get => (FontAttributes)GetValue(ExpandableHeaderLabelFontAttributesProperty);
            set => SetValue(ExpandableHeaderLabelFontAttributesProperty, value);
        }

        public Color ExpandableHeaderLabelBackgroundColor
        {
            get => (Color)GetValue(ExpandableHeaderLabelBackgroundColorProperty);
            set => SetValue(ExpandableHeaderLabelBackgroundColorProperty, value);
        }

        public string ExpandableHeaderLabelFontFamily
        {
            get => (string)GetValue(ExpandableHeaderLabelFontFamilyProperty);
            set => SetValue(ExpandableHeaderLabelFontFamilyProperty, value);
        }

        public Color ExpandableHeaderCellBackgroundColor
        {
            get => (Color)GetValue(ExpandableHeaderCellBackgroundColorProperty);
            set => SetValue(ExpandableHeaderCellBackgroundColorProperty, value);
        }

        public Thickness ExpandableItemMargin
        {
            get => (Thickness)GetValue(ExpandableItemMarginProperty);
            set => SetValue(ExpandableItemMarginProperty, value);
        }

        public Thickness ExpandableItemPadding
        {
            get => (Thickness)GetValue(ExpandableItemPaddingProperty);
            set => SetValue(ExpandableItemPaddingProperty, value);
        }

        /// <summary>
        /// An int with a default of 70; stored only, with no callback.
        /// </summary>
        public int ControlRowHeight
        {
            get => (int)GetValue(ControlRowHeightProperty);
            set => SetValue(ControlRowHeightProperty, value);
        }

        public bool ExpandableIsFrameVisible
        {
            get => (bool)GetValue(ExpandableIsFrameVisibleProperty);
            set => SetValue(ExpandableIsFrameVisibleProperty, value);
        }

        public bool ExpandableIsFrameHasShadow
        {
            get => (bool)GetValue(ExpandableIsFrameHasShadowProperty);
            set => SetValue(ExpandableIsFrameHasShadowProperty, value);
        }

        public int ExpandableFrameCornerRadius
        {
            get => (int)GetValue(ExpandableFrameCornerRadiusProperty);
            set => SetValue(ExpandableFrameCornerRadiusProperty, value);
        }

        public Color ExpandableFrameBorderColor
        {
            get => (Color)GetValue(ExpandableFrameBorderColorProperty);
            set => SetValue(ExpandableFrameBorderColorProperty, value);
        }

        /// <summary>
        /// Width as an int with a default of 100, the same as the secondary button.
        /// </summary>
        public int SwipePrimaryButtonWidth
        {
            get => (int)GetValue(SwipePrimaryButtonWidthProperty);
            set => SetValue(SwipePrimaryButtonWidthProperty, value);
        }

        public int SwipeSecondaryButtonWidth
        {
            get => (int)GetValue(SwipeSecondaryButtonWidthProperty);
            set => SetValue(SwipeSecondaryButtonWidthProperty, value);
        }

        public Color SwipePrimaryButtonBackgroundColor
        {
            get => (Color)GetValue(SwipePrimaryButtonBackgroundColorProperty);
            set => SetValue(SwipePrimaryButtonBackgroundColorProperty, value);
        }

        public Color SwipeSecondaryButtonBackgroundColor
        {
            get => (Color)GetValue(SwipeSecondaryButtonBackgroundColorProperty);
            set => SetValue(SwipeSecondaryButtonBackgroundColorProperty, value);
        }

        public Color SwipePrimaryButtonTextColor
        {
            get => (Color)GetValue(SwipePrimaryButtonTextColorProperty);
            set => SetValue(SwipePrimaryButtonTextColorProperty, value);
        }

        public Color SwipeSecondaryButtonTextColor
        {
            get => (Color)GetValue(SwipeSecondaryButtonTextColorProperty);
            set => SetValue(SwipeSecondaryButtonTextColorProperty, value);
        }

        /// <summary>
        /// Returns opt 1 until text is set; setting null stores null.
        /// </summary>
        public string SwipePrimaryButtonText
        {
            get => (string)GetValue(SwipePrimaryButtonTextProperty);
            set => SetValue(SwipePrimaryButtonTextProperty, value);
        }

        public string SwipeSecondaryButtonText
        {
            get => (string)GetValue(SwipeSecondaryButtonTextProperty);
            set => SetValue(SwipeSecondaryButtonTextProperty, value);
        }

        public FontAttributes SwipeSecondaryButtonFontAttributes
        {
            get => (FontAttributes)GetValue(SwipeSecondaryButtonFontAttributesProperty);
            set => SetValue(SwipeSecondaryButtonFontAttributesProperty, value);
        }

        public FontAttributes SwipePrimaryButtonFontAttributes
        {
            get => (FontAttributes)GetValue(SwipePrimaryButtonFontAttributesProperty);
            set => SetValue(SwipePrimaryButtonFontAttributesProperty, value);
        }

        /// <summary>
        /// Null until a command is bound.
        /// </summary>
        public System.Windows.Input.ICommand SwipePrimaryButtonClickedCommand
        {
            get => (System.Windows.Input.ICommand)GetValue(SwipePrimaryButtonClickedCommandProperty);
            set => SetValue(SwipePrimaryButtonClickedCommandProperty, value);
        }

        public System.Windows.Input.ICommand SwipeSecondaryButtonClickedCommand
        {
            get => (System.Windows.Input.ICommand)GetValue(SwipeSecondaryButtonClickedCommandProperty);
            set => SetValue(SwipeSecondaryButtonClickedCommandProperty, value);
        }

        /// <summary>
        /// OnItemTapped reads this at tap time, so rebinding the command takes effect from the next
        /// tap.
        /// </summary>
        public System.Windows.Input.ICommand ControlItemTappedCommand
        {
            get => (System.Windows.Input.ICommand)GetValue(ControlItemTappedCommandProperty);
            set => SetValue(ControlItemTappedCommandProperty, value);
        }

        /// <summary>
        /// Null until bound, which is the registered default.
        /// </summary>
        public System.Windows.Input.ICommand ExpandableImageTappedCommand
        {
            get => (System.Windows.Input.ICommand)GetValue(ExpandableImageTappedCommandProperty);
            set => SetValue(ExpandableImageTappedCommandProperty, value);
        }

        #endregion
    }
}
