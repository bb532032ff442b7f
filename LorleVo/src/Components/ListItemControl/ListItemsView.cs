/*
 * Shows one row per item of ItemSource inside a zero-spacing StackLayout. Every change throws all
 * rows away and builds them again from the whole source: replacing ItemSource does this, and so
 * does any CollectionChanged event when the source raises them. Each row's ItemClicked is passed
 * on as ItemSelected, with this view as the sender.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using LorleVo.Components.DividerControl;
using Xamarin.Forms;

namespace LorleVo.Components.ListItemControl
{
    /// <summary>
    /// The rows of a list, one per ListItem of ItemSource, redrawn when the collection changes; a row
    /// tap raises ItemSelected. ShowGridLines puts a divider between rows.
    /// </summary>
    public class ListItemsView : BaseView
    {
        IEnumerable<ListItem> itemSource;
        readonly StackLayout rows = new StackLayout { Spacing = 0 };

        public ListItemsView()
        {
            Content = rows;
        }

        /// <summary>
        /// A plain property with no change callback, read only inside Draw. Toggling it shows no
        /// result until ItemSource is set again or the collection changes.
        /// </summary>
        public bool ShowGridLines { get; set; }

        public event EventHandler<ItemSelectionEventArgs> ItemSelected;

        public IEnumerable<ListItem> ItemSource
        {
            get => itemSource;
            set
            {
                // Unhooks the previous collection so that changes to it no longer redraw this view
                // once it has been replaced.
                if (itemSource is INotifyCollectionChanged oldItems)
                    oldItems.CollectionChanged -= ItemsChanged;
                itemSource = value;
                if (itemSource is INotifyCollectionChanged newItems)
                    newItems.CollectionChanged += ItemsChanged;
                Draw();
            }
        }

        void ItemsChanged(object sender, NotifyCollectionChangedEventArgs e) => Draw();

        void Draw()
        {
            // Clearing also drops the old rows and the click handlers attached to them, so a
            // redraw never leaves duplicate handlers.
            rows.Children.Clear();
            if (itemSource == null)
                return;
            foreach (var item in itemSource)
            {
                // The Count check puts dividers only between rows. For example, three items give
                // row, divider, row, divider, row, which is five children.
                if (ShowGridLines && rows.Children.Count > 0)
                    rows.Children.Add(new DividerComponent { Color = Color.FromHex(Theme.BaseControl.BaseTheme[Enums.ThemeColorName.DividerColor]) });
                var row = new ListItemComponent
                {
                    PrimaryText = item.Text,
                    LeadingIconSource = item.ShowLeadingContent ? item.LeadingIconSource : null,
                    TrailingIconSource = item.TrailingIconSource
                };
                row.ItemClicked += (sender, e) => ItemSelected?.Invoke(this, e);
                rows.Children.Add(row);
            }
        }
    }
}
