/*
 * A single tab of a segmented control, built on a Grid whose child views come from the XAML half
 * of the class. The constructor stores its settings and pushes the text, icon and font into those
 * views. It then shows only the views that match the DisplayMode and applies the resting colors
 * through SetUpColorScheme. If the tab starts selected, it runs the click handler. Callers then
 * drive the look with UpdateTabButtonState, which switches between SetSelectedTabState and
 * SetUnselectedTabState, and with UpdateTabButtonColors. Icons are recolored by mapping the
 * SvgFillColor string to a hex color through ReplaceStringMap.
 */
using System;
using Peldavik.Xamarin.UIControls.Enums.SegmentedControl;
using Peldavik.Xamarin.UIControls.Helpers;
using Xamarin.Forms;

namespace Peldavik.Xamarin.UIControls.PELDAVIKControls
{
    public partial class TabButton : Grid
    {
        /// <summary>
        /// The steps run in a fixed order: views are created, then values are stored, then
        /// visibility is set per DisplayMode, then colors are applied, then the default selection
        /// is applied last. This order lets the selected look overwrite the resting colors instead
        /// of being overwritten by them.
        /// </summary>
        public TabButton(string tabText, string svgIcon, string fillColor, int tabIndex,
              Color primaryColor, Color secondaryColor, bool isSelectedByDefault, SelectionIndicator selectionIndicator,
             DisplayMode displayMode, double fontSize, string fontFamily, FontAttributes fontAttributes, CornerRadius cornerRadius, bool notLastItem)
        {
            // InitializeComponent creates the named XAML elements (TabLabelView, TabFrame and so
            // on), so it must run before any line below touches them.
            InitializeComponent();

            TabText = tabText;
            TabIcon = svgIcon;
            SvgFillColor = fillColor;
            TabIndex = tabIndex;
            PrimaryColor = primaryColor;
            SecondaryColor = secondaryColor;

            // These fill the vertical layout's label and image; the horizontal layout gets the
            // same text and icon further down.
            TabLabelView.Text = TabText;
            TabImageSource.Source = TabIcon;

            SelectionIndicator = selectionIndicator;

            /* New Properties */
            DisplayMode = displayMode;

            FontSize = fontSize;
            TabLabelView.FontSize = FontSize;

            FontFamily = fontFamily;
            TabLabelView.FontFamily = FontFamily;

            FontAttributes = fontAttributes;
            TabLabelView.FontAttributes = fontAttributes;

            // Only the top-left value of cornerRadius is used, as one float for the whole frame;
            // for example CornerRadius(8, 2, 2, 2) rounds every corner by 8.
            TabFrame.CornerRadius = (float)cornerRadius.TopLeft;

            /* Horizontal Elements */
            TabImageSourceHorizontal.Source = TabIcon;
            TabLabelViewHorizontal.Text = TabText;

            // NotLastItem later decides whether the RightBorder divider shows in horizontal mode,
            // so the last tab has no trailing divider.
            NotLastItem = notLastItem;

            // With the Fill indicator, every tab except index 0 shows a separator, so separators
            // appear only between tabs. The horizontal branch below hides it again.
            if (SelectionIndicator == SelectionIndicator.Fill && TabIndex != 0)
            {
                VerticalSeparator.IsVisible = true;
            }

            // Each mode hides the views it does not use. The three vertical modes keep the
            // horizontal container hidden.
            if (DisplayMode == DisplayMode.Text)
            {
                HorizontalImageWithText.IsVisible = false;
                TabImageSource.IsVisible = false;
            }
            else if (DisplayMode == DisplayMode.Image)
            {
                HorizontalImageWithText.IsVisible = false;
                TabLabelView.IsVisible = false;
            }
            else if (DisplayMode == DisplayMode.ImageWithText)
            {
                HorizontalImageWithText.IsVisible = false;
                TabImageSource.IsVisible = true;
                TabLabelView.IsVisible = true;
            }
            else if (DisplayMode == DisplayMode.HorizontalImageWithText)
            {
                // The horizontal mode uses a separate container with its own icon, label and
                // RightBorder. It therefore hides the whole vertical frame, both indicator lines
                // and the separator.
                HorizontalImageWithText.IsVisible = true;
                RightBorder.IsVisible = NotLastItem;

                TabFrame.IsVisible = false;
                TabImageSource.IsVisible = false;
                TabLabelView.IsVisible = false;
                HorizontalIndicatorBottom.IsVisible = false;
                HorizontalIndicatorTop.IsVisible = false;
                VerticalSeparator.IsVisible = false;

                //Making width 0 to avoid appearing space between icon and text in case of not having icon configured
                if (string.IsNullOrEmpty(TabIcon))
                {
                    TabImageSourceHorizontal.WidthRequest = 0;
                }
            }

            // The colors are set after visibility because some cases check DisplayMode and
            // NotLastItem. They are set before the default selection because SetSelectedTabState
            // overrides several of these colors.
            SetUpColorScheme();

            if (isSelectedByDefault)
            {
                // The handler ignores its arguments, so nulls are passed. No outside code can have
                // subscribed to TabButtonClicked while the constructor is still running, so this
                // call only applies the selected visuals.
                TabButton_OnClicked(null, null);
            }
        }
        /* Events */
        public event EventHandler<EventArgs> TabButtonClicked;
        /* Properties */
        public string TabText { get; private set; }
        public string TabIcon { get; private set; }
        public string SvgFillColor { get; private set; }
        public int TabIndex { get; private set; }
        public Color PrimaryColor { get; private set; }
        public Color SecondaryColor { get; private set; }
        public SelectionIndicator SelectionIndicator { get; private set; }
        public DisplayMode DisplayMode { get; private set; }
        public double FontSize { get; private set; }
        public string FontFamily { get; private set; }
        public FontAttributes FontAttributes { get; private set; }
        public CornerRadius TabCornerRadius { get; private set; }
        public bool NotLastItem { get; private set; }


        /// <summary>
        /// Sets the unselected look for the current indicator. Most cases use SecondaryColor as the
        /// background and PrimaryColor for text, indicator and icon. Highlight instead colors the
        /// text and icon with SecondaryColor and leaves the TabButtonView background untouched. The
        /// dictionaries use SvgFillColor as their key, so a null fill color makes the Add or
        /// initializer throw ArgumentNullException.
        /// </summary>
        private void SetUpColorScheme()
        {
            switch (SelectionIndicator)
            {
                case SelectionIndicator.BottomPlacement:
                    TabButtonView.BackgroundColor = SecondaryColor;
                    HorizontalIndicatorBottom.Color = TabLabelView.TextColor = PrimaryColor;
                    TabImageSource.ReplaceStringMap = new System.Collections.Generic.Dictionary<string, string>
                    {
                        { SvgFillColor , PrimaryColor.GetHexString() },
                    };
                    if (DisplayMode == DisplayMode.HorizontalImageWithText)
                    {
                        // Horizontal
                        RightBorder.BackgroundColor = PrimaryColor;
                        TabLabelViewHorizontal.TextColor = PrimaryColor;
                    }
                    break;

                case SelectionIndicator.TopPlacement:
                    TabButtonView.BackgroundColor = SecondaryColor;
                    HorizontalIndicatorTop.Color = TabLabelView.TextColor = PrimaryColor;
                    TabImageSource.ReplaceStringMap = new System.Collections.Generic.Dictionary<string, string>
                    {
                        { SvgFillColor , PrimaryColor.GetHexString() },
                    };
                    if (DisplayMode == DisplayMode.HorizontalImageWithText)
                    {
                        // Horizontal
                        RightBorder.BackgroundColor = PrimaryColor;
                        TabLabelViewHorizontal.TextColor = PrimaryColor;
                    }
                    break;

                case SelectionIndicator.Border:
                    TabButtonView.BackgroundColor = SecondaryColor;
                    var borderDictionary = new System.Collections.Generic.Dictionary<string, string>();
                    // The border takes the background color, so it blends in until
                    // SetSelectedTabState changes it to PrimaryColor.
                    TabFrame.BorderColor = SecondaryColor;
                    TabLabelView.TextColor = PrimaryColor;
                    TabImageSource.ReplaceStringMap = borderDictionary;
                    borderDictionary.Add(SvgFillColor, PrimaryColor.GetHexString());
                    if (DisplayMode == DisplayMode.HorizontalImageWithText)
                    {
                        // Horizontal
                        RightBorder.BackgroundColor = PrimaryColor;
                        TabLabelViewHorizontal.TextColor = PrimaryColor;
                        TabImageSourceHorizontal.ReplaceStringMap = borderDictionary;
                    }
                    break;

                case SelectionIndicator.Fill:
                    TabButtonView.BackgroundColor = SecondaryColor;
                    var fillStyle = new System.Collections.Generic.Dictionary<string, string>
                    {
                        { SvgFillColor, PrimaryColor.GetHexString() }
                    };
                    // In the vertical Fill layout the frame outline is primary. The horizontal
                    // branch clears it to transparent and shows the zero-margin RightBorder
                    // divider in its place.
                    TabFrame.BorderColor = PrimaryColor;
                    VerticalSeparator.Color = TabLabelView.TextColor = PrimaryColor;
                    TabImageSource.ReplaceStringMap = fillStyle;
                    if(DisplayMode == DisplayMode.HorizontalImageWithText)
                    {
                        // Horizontal
                        RightBorder.IsVisible = NotLastItem;
                        RightBorder.Margin = new Thickness(0);
                        RightBorder.BackgroundColor = PrimaryColor;
                        TabLabelViewHorizontal.TextColor = PrimaryColor;
                        TabFrame.BorderColor = Color.Transparent;
                        TabImageSourceHorizontal.ReplaceStringMap = fillStyle;
                    }

                    break;

                // The Highlight look is only a change of text and icon color: SecondaryColor when
                // unselected and PrimaryColor when selected. No background or indicator is used.
                case SelectionIndicator.Highlight:
                    TabLabelView.TextColor = SecondaryColor;
                    var selectedStyle = new System.Collections.Generic.Dictionary<string, string>
                    {
                        { SvgFillColor , SecondaryColor.GetHexString() },
                    };
                    TabImageSource.ReplaceStringMap = selectedStyle;
                    if (DisplayMode == DisplayMode.HorizontalImageWithText) 
                    {
                        // Horizontal
                        RightBorder.BackgroundColor = PrimaryColor;
                        TabLabelViewHorizontal.TextColor = PrimaryColor;
                        TabImageSourceHorizontal.ReplaceStringMap = selectedStyle;                    
                    }
                    break;
            }
        }

        /// <summary>
        /// This handler only selects this tab and raises the event. It does not deselect other
        /// tabs; that happens only when UpdateTabButtonState is called on each tab.
        /// </summary>
        void TabButton_OnClicked(object sender, EventArgs e)
        {
            SetSelectedTabState();
            SendTabButtonClicked();
        }

        // Visual Effects
        void SetSelectedTabState()
        {
            switch (SelectionIndicator)
            {
                case SelectionIndicator.BottomPlacement:
                    HorizontalIndicatorBottom.IsVisible = true;
                    break;

                case SelectionIndicator.TopPlacement:
                    HorizontalIndicatorTop.IsVisible = true;
                    break;

                case SelectionIndicator.Border:
                    TabFrame.BorderColor = PrimaryColor;
                    break;

                case SelectionIndicator.Fill:
                    TabFrame.BackgroundColor = TabButtonView.BackgroundColor = PrimaryColor;
                    var fillStyle = new System.Collections.Generic.Dictionary<string, string>
                    {
                        { SvgFillColor , SecondaryColor.GetHexString() },
                    };
                    TabLabelView.TextColor = SecondaryColor;
                    TabImageSource.ReplaceStringMap = fillStyle;
                    if (DisplayMode == DisplayMode.HorizontalImageWithText)
                    {
                        // Horizontal
                        RightBorder.BackgroundColor = PrimaryColor;
                        TabLabelViewHorizontal.TextColor = SecondaryColor;
                        TabImageSourceHorizontal.ReplaceStringMap = fillStyle;
                    }
                    break;

                case SelectionIndicator.Highlight:
                    TabLabelView.TextColor = PrimaryColor;
                    var selectedStyle = new System.Collections.Generic.Dictionary<string, string>
                    {
                        { SvgFillColor , PrimaryColor.GetHexString() },
                    };
                    TabImageSource.ReplaceStringMap = selectedStyle;

                    if (DisplayMode == DisplayMode.HorizontalImageWithText)
                    {
                        // Horizontal
                        TabLabelViewHorizontal.TextColor = PrimaryColor;
                        TabImageSourceHorizontal.ReplaceStringMap = selectedStyle;
                    }
                    break;
            }
        }


        /// <summary>
        /// Undoes SetSelectedTabState case by case and restores the values SetUpColorScheme set.
        /// For example, Fill puts the background back to secondary and the text and icon back to
        /// primary.
        /// </summary>
        void SetUnselectedTabState()
        {
            switch (SelectionIndicator)
            {
                case SelectionIndicator.BottomPlacement:
                    HorizontalIndicatorBottom.IsVisible = false;
                    break;

                case SelectionIndicator.TopPlacement:
                    HorizontalIndicatorTop.IsVisible = false;
                    break;

                case SelectionIndicator.Border:
                    TabFrame.BorderColor = SecondaryColor;
                    break;

                case SelectionIndicator.Fill:
                    TabFrame.BackgroundColor = TabButtonView.BackgroundColor = SecondaryColor;
                    TabLabelView.TextColor = PrimaryColor;                    
                    var fillStyle = new System.Collections.Generic.Dictionary<string, string>
                    {
                        { SvgFillColor , PrimaryColor.GetHexString() },
                    };
                    TabImageSource.ReplaceStringMap = fillStyle;
                    
                    if (DisplayMode == DisplayMode.HorizontalImageWithText)
                    {
                        // Horizontal
                        RightBorder.BackgroundColor = PrimaryColor;
                        TabLabelViewHorizontal.TextColor = PrimaryColor;
                        TabImageSourceHorizontal.ReplaceStringMap = fillStyle;
                    }
                    break;

                case SelectionIndicator.Highlight:
                    TabLabelView.TextColor = SecondaryColor;
                    var selectedStyle = new System.Collections.Generic.Dictionary<string, string>
                    {
                        { SvgFillColor , SecondaryColor.GetHexString() },
                    };
                    TabImageSource.ReplaceStringMap = selectedStyle;
                    
                    if (DisplayMode == DisplayMode.HorizontalImageWithText)
                    {
                        // Horizontal
                        TabLabelViewHorizontal.TextColor = SecondaryColor;
                        TabImageSourceHorizontal.ReplaceStringMap = selectedStyle;
                    }
                    break;
            }
        }
        
        void SendTabButtonClicked()
        {
            // The null-conditional call makes raising the event a no-op when nothing is
            // subscribed.
            TabButtonClicked?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// The selected index is compared with this tab's TabIndex. For example, with
        /// selectedTabIndex 2, tab 0 is unselected and tab 2 is selected. Calling it again with the
        /// same index reapplies the same values.
        /// </summary>
        public void UpdateTabButtonState(int selectedTabIndex)
        {
            if (selectedTabIndex != TabIndex)
            {
                SetUnselectedTabState();
                return;
            }

            SetSelectedTabState();
        }
        /// <summary>
        /// SetUpColorScheme writes the unselected colors, for example the secondary background in
        /// Fill, and it does not restore the selected state. To keep a selected tab looking
        /// selected, UpdateTabButtonState has to be called again after this.
        /// </summary>
        public void UpdateTabButtonColors(Color primaryColor, Color secondaryColor)
        {
            PrimaryColor = primaryColor;
            SecondaryColor = secondaryColor;
            SetUpColorScheme();
        }
    }
}
