/*
 * Builds a menu group in code from a header ListItemComponent and a StackLayout of sub-rows that
 * starts hidden. Update runs at construction and after nearly every property change. It copies
 * text and icons onto the header, looks up its colours in BaseControl.BaseTheme, and rebuilds
 * every sub-row from SubMenuItems. Sub-row taps are always re-raised as this component's
 * ItemClicked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using LorleVo.Enums;
using LorleVo.Theme;
using Xamarin.Forms;

namespace LorleVo.Components.ListItemControl
{
    /// <summary>
    /// A menu row that can hold sub-rows. Tapping a row with sub-rows opens or closes them; tapping a
    /// row without, or a sub-row, raises ItemClicked. Colours are theme keys, the selected ones used
    /// while IsSelected.
    /// </summary>
    public class ExpandableListItemComponent : BaseView
    {
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(ExpandableListItemComponent), string.Empty);
        public static readonly BindableProperty LeadingIconImageSourceProperty = BindableProperty.Create(nameof(LeadingIconImageSource), typeof(string), typeof(ExpandableListItemComponent), null);
        public static readonly BindableProperty TrailingIconImageSourceProperty = BindableProperty.Create(nameof(TrailingIconImageSource), typeof(string), typeof(ExpandableListItemComponent), null);
        public static readonly BindableProperty IsSelectedProperty = BindableProperty.Create(nameof(IsSelected), typeof(bool), typeof(ExpandableListItemComponent), false);
        public static readonly BindableProperty TextColorProperty = BindableProperty.Create(nameof(TextColor), typeof(ThemeColorName), typeof(ExpandableListItemComponent), ThemeColorName.AccentColor);
        /// <summary>
        /// The new keyword hides the inherited BackgroundColor with a theme key. Setting it colours
        /// only the header; this view's own inherited background is left unchanged.
        /// </summary>
        public static new readonly BindableProperty BackgroundColorProperty = BindableProperty.Create(nameof(BackgroundColor), typeof(ThemeColorName), typeof(ExpandableListItemComponent), ThemeColorName.CardColor);
        public static readonly BindableProperty SelectedItemTextColorProperty = BindableProperty.Create(nameof(SelectedItemTextColor), typeof(ThemeColorName), typeof(ExpandableListItemComponent), ThemeColorName.AccentColorBrightness);
        public static readonly BindableProperty SelectedItemBackgroundColorProperty = BindableProperty.Create(nameof(SelectedItemBackgroundColor), typeof(ThemeColorName), typeof(ExpandableListItemComponent), ThemeColorName.AccentColor);
        /// <summary>
        /// Only assigning a new sequence raises a change. Altering items in place, such as a
        /// sub-item's IsSelected, does not rebuild the rows. The sequence is enumerated several
        /// times in each Update and again on every header tap.
        /// </summary>
        public static readonly BindableProperty SubMenuItemsProperty = BindableProperty.Create(nameof(SubMenuItems), typeof(IEnumerable<ListItem>), typeof(ExpandableListItemComponent), null);

        public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value); }
        public string LeadingIconImageSource { get => (string)GetValue(LeadingIconImageSourceProperty); set => SetValue(LeadingIconImageSourceProperty, value); }
        public string TrailingIconImageSource { get => (string)GetValue(TrailingIconImageSourceProperty); set => SetValue(TrailingIconImageSourceProperty, value); }
        public bool IsSelected { get => (bool)GetValue(IsSelectedProperty); set => SetValue(IsSelectedProperty, value); }
        public ThemeColorName TextColor { get => (ThemeColorName)GetValue(TextColorProperty); set => SetValue(TextColorProperty, value); }
        public new ThemeColorName BackgroundColor { get => (ThemeColorName)GetValue(BackgroundColorProperty); set => SetValue(BackgroundColorProperty, value); }
        public ThemeColorName SelectedItemTextColor { get => (ThemeColorName)GetValue(SelectedItemTextColorProperty); set => SetValue(SelectedItemTextColorProperty, value); }
        public ThemeColorName SelectedItemBackgroundColor { get => (ThemeColorName)GetValue(SelectedItemBackgroundColorProperty); set => SetValue(SelectedItemBackgroundColorProperty, value); }
        public IEnumerable<ListItem> SubMenuItems { get => (IEnumerable<ListItem>)GetValue(SubMenuItemsProperty); set => SetValue(SubMenuItemsProperty, value); }

        public event EventHandler<ItemSelectionEventArgs> ItemClicked;

        readonly ListItemComponent header = new ListItemComponent();
        /// <summary>
        /// Whether the group is open is held only in IsVisible, which starts false.
        /// </summary>
        readonly StackLayout subRows = new StackLayout { Spacing = 0, IsVisible = false };

        public ExpandableListItemComponent()
        {
            header.ItemClicked += (sender, e) =>
            {
                // A null or empty SubMenuItems counts as a leaf. Its tap is re-raised with the
                // header's event data, whose SelectedItem is the header row; the sender becomes
                // this component.
                if (SubMenuItems?.Any() == true)
                    subRows.IsVisible = !subRows.IsVisible;
                else
                    ItemClicked?.Invoke(this, e);
            };
            Content = new StackLayout { Spacing = 0, Children = { header, subRows } };
            // Needed because default values raise no change; without this call the header would
            // get no theme colours. BaseControl.BaseTheme must therefore be ready before this
            // constructor runs.
            Update();
        }

        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            // Skips Content, which the constructor sets. Every other change, including inherited
            // layout properties such as Width, reruns Update and recreates all sub-rows.
            if (propertyName != nameof(Content))
                Update();
        }

        /// <summary>
        /// Looks the key up in the theme and parses the hex string it returns; for example,
        /// "#FF8000" gives R 1, G about 0.502 and B 0.
        /// </summary>
        static Color ThemeColor(ThemeColorName key) => Color.FromHex(BaseControl.BaseTheme[key]);

        void Update()
        {
            header.PrimaryText = Text;
            header.LeadingIconSource = LeadingIconImageSource;
            header.TrailingIconSource = TrailingIconImageSource;
            // IsSelected swaps both keys: with the defaults, AccentColor text on CardColor becomes
            // AccentColorBrightness text on AccentColor.
            header.TextColor = ThemeColor(IsSelected ? SelectedItemTextColor : TextColor);
            header.BackgroundColor = ThemeColor(IsSelected ? SelectedItemBackgroundColor : BackgroundColor);

            // Old rows are dropped together with their handlers, so each Update builds fresh
            // ListItemComponents instead of patching the existing ones.
            subRows.Children.Clear();
            foreach (var item in SubMenuItems ?? Enumerable.Empty<ListItem>())
            {
                var row = new ListItemComponent
                {
                    PrimaryText = item.Text,
                    LeadingIconSource = item.LeadingIconSource,
                    TrailingIconSource = item.TrailingIconSource,
                    Margin = new Thickness(24, 0, 0, 0),
                    TextColor = ThemeColor(item.IsSelected ? item.SelectedItemTextColor : item.TextColor),
                    BackgroundColor = ThemeColor(item.IsSelected ? item.SelectedItemBGColor : item.BackgroundColor)
                };
                row.ItemClicked += (sender, e) => ItemClicked?.Invoke(this, e);
                subRows.Children.Add(row);
            }
            // A selected sub-row keeps its group open.
            if (SubMenuItems?.Any(i => i.IsSelected) == true)
                subRows.IsVisible = true;
        }
    }
}
