using Peldavik.Xamarin.UIControls.Interfaces;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Peldavik.Xamarin.UIControls.Models
{
    /// <summary>
    /// A group is both the list of its child items and the header shown for them, so a grouped list
    /// can bind the group itself as the items source.
    /// </summary>
    public class HierarchicalData : ObservableCollection<IPeldavikListView>
    {
        /// <summary>
        /// ImageUrl for image
        /// </summary>
        public string ImageUrl { get; set; }
        /// <summary>
        /// Title for item
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// Shortname for item
        /// </summary>
        public string ShortName { get; set; }
        /// <summary>
        /// Description for item
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        /// change group expanded
        /// </summary>
        public bool Expand { get; set; }
        /// <summary>
        /// change group expanded image url
        /// </summary>
        public string ArrowImageUrl { get; set; }

        /// <summary>
        /// Parameterized constructor
        /// </summary>
        public HierarchicalData(IPeldavikListView header, IEnumerable<IPeldavikListView> items, bool isExpanded=true, string arrowImageUrl = "")
        {
            // Only the header's display fields are copied; a null header or null items throws
            // before anything is added.
            ImageUrl = header.ImageUrl;
            Title = header.Title;
            ShortName = header.ShortName;
            Description = header.Description;
            Expand = isExpanded;
            ArrowImageUrl = arrowImageUrl;
            // Items are added one by one, so each raises its own collection-changed notification.
            foreach (var item in items)
            {
                Add(item);
            }
        }

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="header"></param>
        public HierarchicalData(HierarchicalData header)
        {
            // Copies the header fields and the current Expand state from another group.
            ImageUrl = header.ImageUrl;
            Title = header.Title;
            ShortName = header.ShortName;
            Description = header.Description;
            Expand = header.Expand;
            ArrowImageUrl = header.ArrowImageUrl;
            // The new group holds the same item references, not copies, so edits to an item show
            // in both groups.
            foreach (var item in header.Items)
            {
                Add(item);
            }
        }
    }
}
