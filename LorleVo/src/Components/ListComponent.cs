/*
 * Defines the item model and selection arguments for a themed list, plus a view that feeds an
 * observable collection of ListItem entries to a list control declared in its XAML. ListItem
 * carries display text, optional leading and trailing icon sources, theme color names for normal
 * and selected states, and optional nested items. Selection flows from the inner control into
 * ItemSelection, which runs the bound command and then re-raises the event with the original
 * sender and arguments. ItemsCount and ListItemHeight are plain bindable values here, defaulting
 * to 0.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;
using LorleVo.BaseControls;
using LorleVo.Enums;
using LorleVo.Theme;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LorleVo.Components
{
    public class ListItem
    {
        public string LeadingIconSource { get; set; }
        public string Text { get; set; }
        public string TrailingIconSource { get; set; }
        public bool IsSelected { get; set; }
        public Enums.ThemeColorName TextColor { get; set; }
        public Enums.ThemeColorName BackgroundColor { get; set; }

        public Enums.ThemeColorName SelectedItemTextColor { get; set; }
        public Enums.ThemeColorName SelectedItemBGColor { get; set; }
        public bool ShowLeadingContent { get; set; }
        /// <summary>
        /// Nested entries of the same type, so a ListItem can describe a tree. This stays null
        /// unless a caller sets it.
        /// </summary>
        public IEnumerable<ListItem> SubMenuItems { get; set; }
    }

    public class ItemSelectionEventArgs : EventArgs
    {
        public string SelectedItemText { get; set; }
        /// <summary>
        /// The component the selection came from, carried alongside its text.
        /// </summary>
        public ListItemControl.ListItemComponent SelectedItem{ get; set;}
    }

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ListComponent : BaseView
    {
        #region BINDABLE PROPERTIES
        public ICommand SelectionChangedCommand
        {
            get { return (ICommand)GetValue(SelectionChangedCommandProperty); }
            set { SetValue(SelectionChangedCommandProperty, value); }
        }

        public object SelectionChangedCommandParameter
        {
            get { return GetValue(SelectionChangedCommandParameterProperty); }
            set { SetValue(SelectionChangedCommandParameterProperty, value); }
        }

        /// <summary>
        /// Defaults to 0 and binds two-way, so a value set on this view flows back to the bound
        /// source.
        /// </summary>
        public int ItemsCount
        {
            get { return (int)GetValue(ItemsCountProperty); }
            set { SetValue(ItemsCountProperty, value); }
        }

        public double ListItemHeight
        {
            get { return (double)GetValue(ListItemHeightProperty); }
            set { SetValue(ListItemHeightProperty, value); }
        }

        #region "Binding Properties"
        public static readonly BindableProperty SelectionChangedCommandProperty =
            BindableProperty.Create(nameof(SelectionChangedCommand), typeof(ICommand), typeof(ListComponent), default(ICommand), BindingMode.TwoWay);

        public static readonly BindableProperty SelectionChangedCommandParameterProperty =
            BindableProperty.Create(nameof(SelectionChangedCommandParameter), typeof(object), typeof(TextFieldComponent), default(object), BindingMode.TwoWay);

        public static readonly BindableProperty ItemsCountProperty =
            BindableProperty.Create(nameof(ItemsCount), typeof(int), typeof(ListComponent), default(int), BindingMode.TwoWay);

        public static readonly BindableProperty ListItemHeightProperty =
            BindableProperty.Create(nameof(ListItemHeight), typeof(double), typeof(ListComponent), default(double), BindingMode.TwoWay);

        #endregion

        #endregion

        #region PUBLIC EVENTS

        public event EventHandler<ItemSelectionEventArgs> ItemSelected;

        /// <summary>
        /// The constructor shares this object by reference with listItemControl, so change its
        /// contents rather than replacing it.
        /// </summary>
        public ObservableCollection<ListItem> ItemSource { get; set; } = new ObservableCollection<ListItem>();
        #endregion


        #region CONSTRUCTORS

        public ListComponent()
        {
            InitializeComponent();
            listItemControl.ItemSource = ItemSource;
        }
        #endregion

        /// <summary>
        /// The command receives SelectionChangedCommandParameter, not the selection arguments. The
        /// event that follows carries the sender and arguments unchanged.
        /// </summary>
        public void ItemSelection(object sender , ItemSelectionEventArgs args)
        {
            SelectionChangedCommand?.Execute(SelectionChangedCommandParameter);
            ItemSelected?.Invoke(sender, args);
        }
    }
}
