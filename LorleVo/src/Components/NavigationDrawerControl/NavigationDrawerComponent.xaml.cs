/*
 * Builds a navigation drawer from a bindable list of menu entries and keeps its header, item
 * colors and selection highlight in step with the bound values. Assigning MenuItems pushes the
 * drawer's theme colors onto each ListItem model and its sub-items, then rebuilds the MenuList
 * children from scratch. A click on a built row marks the matching models as selected, rebuilds
 * the list again so the new IsSelected flags show, and only then runs ItemSelectedCommand and
 * raises ItemSelected. Color and header properties are ThemeColorName keys or strings that are
 * turned into Xamarin colors through BaseControl.BaseTheme when rows and the header are drawn.
 */
using System;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using LorleVo.Components.ButtonControl;
using LorleVo.Components.CircleAvatarControl;
using LorleVo.Components.DividerControl;
using LorleVo.Components.ListItemControl;
using LorleVo.Converters;
using LorleVo.Enums;
using LorleVo.Theme;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Color = Xamarin.Forms.Color;
using Label = Xamarin.Forms.Label;

namespace LorleVo.Components.NavigationDrawerControl
{
    /// <summary>
    ///     Represents of NavigationDrawer UI elements
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NavigationDrawerComponent : ContentView
    {
        /// <summary>
        /// Two-way binding lets a command assigned to the bound source flow in and one set on the
        /// control flow back out; the command receives the clicked item's text, not the model
        /// object.
        /// </summary>
        public static readonly BindableProperty ItemSelectedCommandProperty =
            BindableProperty.Create("ItemSelectedCommand", typeof(System.Windows.Input.ICommand),
                typeof(ExpandableListItemComponent), defaultBindingMode: BindingMode.TwoWay);

        public static readonly BindableProperty HeaderProfilePictureProperty =
            BindableProperty.Create("HeaderProfilePicture", typeof(string), typeof(NavigationDrawerComponent));

        public static readonly BindableProperty HeaderTitleProperty =
            BindableProperty.Create("HeaderTitle", typeof(string), typeof(NavigationDrawerComponent));

        public static readonly BindableProperty HeaderSubTitleProperty =
            BindableProperty.Create("HeaderSubTitle", typeof(string), typeof(NavigationDrawerComponent));

        /// <summary>
        /// Defaults to true, so a drawer declared without this attribute reports that dividers
        /// should show.
        /// </summary>
        public static readonly BindableProperty ShowDividerProperty = BindableProperty.Create("ShowDivider",
            typeof(bool), typeof(NavigationDrawerComponent), true);

        public static readonly BindableProperty DividerColorProperty = BindableProperty.Create("DividerColor",
            typeof(ThemeColorName), typeof(NavigationDrawerComponent), ThemeColorName.DividerColor);

        public static readonly BindableProperty TextColorProperty = BindableProperty.Create("TextColor",
            typeof(ThemeColorName), typeof(NavigationDrawerComponent), ThemeColorName.AccentColor);

        public static readonly BindableProperty ActiveItemTextColorProperty = BindableProperty.Create(
            "ActiveItemTextColor", typeof(ThemeColorName), typeof(NavigationDrawerComponent),
            ThemeColorName.AccentColorBrightness);

        public static readonly BindableProperty ActiveItemBackgroundColorProperty = BindableProperty.Create(
            "ActiveItemBackgroundColor", typeof(ThemeColorName), typeof(NavigationDrawerComponent),
            ThemeColorName.AccentColor);

        /// <summary>
        /// Stores a ThemeColorName key under the same name as the inherited color property, so
        /// reads and writes through this type see the theme key rather than a Xamarin Color.
        /// </summary>
        public static readonly BindableProperty BackgroundColorProperty = BindableProperty.Create("BackgroundColor",
            typeof(ThemeColorName), typeof(NavigationDrawerComponent), ThemeColorName.CardColor);

        /// <summary>
        /// Entries may be ListItem models, DividerComponent views or LabelComponent views;
        /// SetMenuItems skips entries of any other type.
        /// </summary>
        public static readonly BindableProperty MenuItemsProperty =
            BindableProperty.Create("MenuItems", typeof(ObservableCollection<object>), typeof(NavigationDrawerComponent));

        public NavigationDrawerComponent()
        {
            InitializeComponent();
            // At construction the bindable properties still hold their defaults, so the picture
            // and header start hidden until values are assigned and OnPropertyChanged shows them.
            imgProfilePicture.IsVisible = !string.IsNullOrEmpty(HeaderProfilePicture);
            ShowHeaderSection();
        }

        /// <summary>
        ///     Event that will be fired when any item is selected on the expandable list
        /// </summary>
        public event EventHandler<ItemSelectionEventArgs> ItemSelected;

        /// <summary>
        ///     Command to invoke when selecting an item on the expandable list
        /// </summary>
        public System.Windows.Input.ICommand ItemSelectedCommand
        {
            get => (System.Windows.Input.ICommand) GetValue(ItemSelectedCommandProperty);
            set => SetValue(ItemSelectedCommandProperty, value);
        }

        /// <summary>
        ///     Navigation item selections which will be shown on the navigation drawer menu container
        /// </summary>
        public ObservableCollection<object> MenuItems
        {
            get => (ObservableCollection<object>) GetValue(MenuItemsProperty);
            set => SetValue(MenuItemsProperty, value);
        }

        /// <summary>
        ///     Determines whether a divider should be shown on the navigation drawer menu container
        /// </summary>
        public bool ShowDivider
        {
            get => (bool) GetValue(ShowDividerProperty);
            set => SetValue(ShowDividerProperty, value);
        }

        /// <summary>
        ///     Background color of menu container
        /// </summary>
        public ThemeColorName BackgroundColor
        {
            get => (ThemeColorName) GetValue(BackgroundColorProperty);
            set => SetValue(BackgroundColorProperty, value);
        }

        /// <summary>
        ///     Text color of active/current navigation item
        /// </summary>
        public ThemeColorName ActiveItemTextColor
        {
            get => (ThemeColorName) GetValue(ActiveItemTextColorProperty);
            set => SetValue(ActiveItemTextColorProperty, value);
        }

        /// <summary>
        ///     Background color of active/current navigation item
        /// </summary>
        public ThemeColorName ActiveItemBackgroundColor
        {
            get => (ThemeColorName) GetValue(ActiveItemBackgroundColorProperty);
            set => SetValue(ActiveItemBackgroundColorProperty, value);
        }

        /// <summary>
        /// Color of navigation item text
        /// </summary>
        public ThemeColorName TextColor
        {
            get => (ThemeColorName) GetValue(TextColorProperty);
            set => SetValue(TextColorProperty, value);
        }

        /// <summary>
        /// Color of divider between navigation items
        /// </summary>
        public ThemeColorName DividerColor
        {
            get => (ThemeColorName) GetValue(DividerColorProperty);
            set => SetValue(DividerColorProperty, value);
        }

        /// <summary>
        /// Subtitle on the header section of the navigation drawer
        /// </summary>
        public string HeaderSubTitle
        {
            get => (string) GetValue(HeaderSubTitleProperty);
            set => SetValue(HeaderSubTitleProperty, value);
        }
        
        /// <summary>
        ///     Title on the header section of the navigation drawer
        /// </summary>
        public string HeaderTitle
        {
            get => (string) GetValue(HeaderTitleProperty);
            set => SetValue(HeaderTitleProperty, value);
        }

        /// <summary>
        /// Profile information at the header of navigation drawer
        /// </summary>
        public string HeaderProfilePicture
        {
            get => (string) GetValue(HeaderProfilePictureProperty);
            set => SetValue(HeaderProfilePictureProperty, value);
        }

        /// <summary>
        /// SetValue on each bindable property ends up here with the property name, so this switch
        /// is the single place where header and menu updates are triggered.
        /// </summary>
        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            
            // Only the four names below cause work; changing a color property on its own does not
            // restyle rows that are already built, and those values are picked up at the next
            // rebuild.
            switch (propertyName)
            {
                case "HeaderProfilePicture":
                    imgProfilePicture.IsVisible = !string.IsNullOrEmpty(HeaderProfilePicture);
                    ShowHeaderSection();
                    break;
                case "HeaderTitle":
                case "HeaderSubTitle":
                    ShowHeaderSection();
                    break;
                case "MenuItems":
                    // Colors are written into the models before the rebuild so that sub-items,
                    // which are handed to the rows as SubMenuItems, already carry the drawer's
                    // colors.
                    ApplyColorsToMenuAndSubMenuItems();
                    // Clearing first keeps a reassigned list from being appended after the rows of
                    // the previous one.
                    MenuList.Children.Clear();
                    SetMenuItems(MenuItems);
                    break;
            }
        }

        /// <summary>
        /// Copies the four drawer color keys onto every ListItem and its sub-items; a null
        /// MenuItems leaves nothing to do, and non-ListItem entries are left as they are.
        /// </summary>
        private void ApplyColorsToMenuAndSubMenuItems()
        {
            if (MenuItems != null)
            {
                foreach (var item in MenuItems)
                {
                    if (item is ListItem menu)
                    {
                        menu.SelectedItemBGColor = ActiveItemBackgroundColor;
                        menu.SelectedItemTextColor = ActiveItemTextColor;
                        menu.BackgroundColor = BackgroundColor;
                        menu.TextColor = TextColor;
                            
                        // Sub-menu lists are optional, so a ListItem without one only gets its own
                        // colors set.
                        if (menu.SubMenuItems != null)
                        {
                            foreach (var subItem in menu.SubMenuItems)
                            {
                                subItem.SelectedItemBGColor = ActiveItemBackgroundColor;
                                subItem.SelectedItemTextColor = ActiveItemTextColor;
                                subItem.BackgroundColor = BackgroundColor;
                                subItem.TextColor = TextColor;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Hides the whole header when picture, title and subtitle are all null or empty; a single
        /// non-empty value is enough to show it.
        /// </summary>
        private void ShowHeaderSection()
        {
            if (string.IsNullOrEmpty(HeaderProfilePicture) && string.IsNullOrEmpty(HeaderTitle) &&
                string.IsNullOrEmpty(HeaderSubTitle))
            {
                slHeader.IsVisible = false;
                return;
            }
            slHeader.IsVisible = true;

            // The header colors come from fixed theme keys (CardColor and PrimaryColor), not from
            // this control's BackgroundColor or TextColor properties.
            slHeader.BackgroundColor = Color.FromHex(BaseControl.BaseTheme[ThemeColorName.CardColor]);
            lblTitle.TextColor = Color.FromHex(BaseControl.BaseTheme[ThemeColorName.PrimaryColor]);
            lblSubTitle.TextColor = Color.FromHex(BaseControl.BaseTheme[ThemeColorName.PrimaryColor]);
        }

        /// <summary>
        /// Handler attached to every row built in SetMenuItems; selection state is updated and the
        /// list rebuilt before the command and event run, so listeners see the new highlight
        /// already in place.
        /// </summary>
        private void ExpandableList_ItemClicked(object sender, ItemSelectionEventArgs e)
        {
            //stylize the selected item based on the settings property values

            SetSelectedItemColor(sender, e);

            // The command is given e.SelectedItemText, so a handler that needs the model must use
            // the ItemSelected event instead.
            if (ItemSelectedCommand != null) ItemSelectedCommand?.Execute(e.SelectedItemText);
            if (ItemSelected != null) ItemSelected?.Invoke(this, e);
        }

        /// <summary>
        /// Picks the text to select by, writes the IsSelected flags into the models and redraws
        /// every row so the flags become visible.
        /// </summary>
        private void SetSelectedItemColor(object sender, ItemSelectionEventArgs e)
        {
            var sent = sender as ExpandableListItemComponent;
            var selected = e.SelectedItem;

            // When the clicked row's own Text equals the selected item's PrimaryText, that text is
            // used; otherwise the selected item's PrimaryText is. For example, with sender Text
            // "Settings" and PrimaryText "Profile", the second branch runs and selects by
            // "Profile".
            if (sent != null && sent.Text == selected.PrimaryText)
            {
                SetIsSelectedProperty(MenuItems, sent.Text);
            }
            else if (selected != null)
            {
                SetIsSelectedProperty(MenuItems, selected.PrimaryText);
            }

            // The collection is taken into a local before the children are cleared and is passed
            // back to SetMenuItems, so the same models, now carrying the new flags, are rebuilt.
            var items = MenuItems;
            
            MenuList.Children.Clear();

            SetMenuItems(items);
        }

        /// <summary>
        /// Adds one child to MenuList per recognised entry, keeping the order of the collection; a
        /// null collection adds nothing.
        /// </summary>
        private void SetMenuItems(ObservableCollection<object> menuItems)
        {
            if (menuItems != null)
            {
                foreach (var val in menuItems)
                {
                    // Each ListItem model becomes a new ExpandableListItemComponent; the model
                    // itself is not placed in the layout.
                    if (val is ListItem li)
                    {
                        // The row takes its colors from the drawer's current properties and its
                        // selection and content from the model, so a rebuild always reflects both.
                        var exList = new ExpandableListItemComponent
                        {
                            AutomationId = "AID_ExpandableList",
                            TextColor = TextColor,
                            BackgroundColor = BackgroundColor,
                            SelectedItemBackgroundColor = ActiveItemBackgroundColor,
                            SelectedItemTextColor = ActiveItemTextColor,
                            IsSelected = li.IsSelected,
                            Text = li.Text,
                            TrailingIconImageSource = li.TrailingIconSource,
                            LeadingIconImageSource = li.LeadingIconSource,
                            SubMenuItems = li.SubMenuItems
                        };
                        // Rows are replaced on every rebuild, so each new row must be wired to the
                        // click handler here.
                        exList.ItemClicked += ExpandableList_ItemClicked;
                        MenuList.Children.Add(exList);
                    }
                    else if (val is DividerComponent div)
                    {
                        // Divider entries are views themselves and are added as they are, after
                        // being styled as a 1-unit line with 8 units of space above and below,
                        // colored from the DividerColor theme key.
                        div.Color = Color.FromHex(BaseControl.BaseTheme[DividerColor]);
                        div.HeightRequest = 1;
                        div.Margin = new Thickness(0, 8);
                        MenuList.Children.Add(div);
                    }
                    else if (val is LabelComponent lbl)
                    {
                        // Label entries are section captions: PrimaryColor text at size 18, inset
                        // 16 horizontally and 8 vertically, aligned to the start.
                        lbl.TextColor = Color.FromHex(BaseControl.BaseTheme[ThemeColorName.PrimaryColor]);
                        lbl.FontSize = 18;
                        lbl.Margin = new Thickness(16, 8);
                        lbl.HorizontalOptions = LayoutOptions.StartAndExpand;
                        MenuList.Children.Add(lbl);
                    }
                }
            }
        }

        /// <summary>
        /// Selection is matched by Text alone across top-level items and their sub-items, so every
        /// item whose Text equals the given text is marked selected and all others are cleared; two
        /// items with the same text would both be highlighted.
        /// </summary>
        private void SetIsSelectedProperty(ObservableCollection<object> menuItems, string text)
        {
            //loop thru each menu and track which menu the selected item belongs to

            foreach (var val in MenuItems)
            {
                if (val is ListItem li)
                {
                    // A top-level item is selected only when its own text matches; a match on one
                    // of its sub-items does not select the parent.
                    if (li.Text == text)
                    {
                        li.IsSelected = true;
                    }
                    else
                    {
                        li.IsSelected = false;
                    }

                    // Sub-items are checked even when the parent matched, so a selection made
                    // previously in another menu's sub-list is cleared.
                    if (li.SubMenuItems != null)
                    {
                        foreach (var subItem in li.SubMenuItems)
                        {
                            if (subItem.Text == text)
                            {
                                subItem.IsSelected = true;
                            }
                            else
                            {
                                subItem.IsSelected = false;
                            }
                        }
                    }
                }
            }
        }
    }
}
