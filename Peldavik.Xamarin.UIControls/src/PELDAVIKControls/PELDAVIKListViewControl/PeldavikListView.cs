/*
 * Adds two things to the base list: a row factory that becomes the item template, and an
 * EmptyLayout view used as the footer whenever the items source is null or yields nothing. The
 * list follows its items source through OnPropertyChanging and OnPropertyChanged. A source that
 * raises CollectionChanged therefore keeps the footer current as items are added or removed.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Linq;
using Peldavik.Xamarin.UIControls.BaseControls;
using Xamarin.Forms;

namespace Peldavik.Xamarin.UIControls.PELDAVIKControls.PELDAVIKListViewControl
{
    /// <summary>
    /// The list of the simple image list: rows come from LoadDataTemplate, and EmptyLayout shows
    /// (as the footer) while the items source holds nothing.
    /// </summary>
    public class PeldavikListView : PELDAVIKListView
    {
        public static readonly BindableProperty EmptyLayoutProperty =
            BindableProperty.Create(nameof(EmptyLayout), typeof(View), typeof(PeldavikListView), null,
                propertyChanged: (bindable, oldValue, newValue) => ((PeldavikListView)bindable).UpdateEmptyLayout());

        private Func<object> loadDataTemplate;

        public View EmptyLayout
        {
            get => (View)GetValue(EmptyLayoutProperty);
            set => SetValue(EmptyLayoutProperty, value);
        }

        /// <summary>
        /// Builds one row; setting it makes it the list's item template.
        /// </summary>
        public Func<object> LoadDataTemplate
        {
            get => loadDataTemplate;
            set
            {
                loadDataTemplate = value;
                // The factory is wrapped in a new DataTemplate each time it is set, and null
                // clears the item template.
                ItemTemplate = value == null ? null : new DataTemplate(value);
            }
        }

        protected override void OnPropertyChanging(string propertyName = null)
        {
            base.OnPropertyChanging(propertyName);
            // This runs before ItemsSource changes, while it still returns the old collection, so
            // the handler comes off the collection being replaced.
            if (propertyName == ItemsSourceProperty.PropertyName && ItemsSource is INotifyCollectionChanged oldItems)
            {
                oldItems.CollectionChanged -= OnItemsChanged;
            }
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            if (propertyName == ItemsSourceProperty.PropertyName)
            {
                if (ItemsSource is INotifyCollectionChanged newItems)
                {
                    newItems.CollectionChanged += OnItemsChanged;
                }
                UpdateEmptyLayout();
            }
        }

        private void OnItemsChanged(object sender, NotifyCollectionChangedEventArgs e) => UpdateEmptyLayout();

        private void UpdateEmptyLayout()
        {
            // Any() reads at most the first item, which lets a non-generic IEnumerable work; an
            // empty sequence and a null source both count as empty.
            var isEmpty = ItemsSource == null || !ItemsSource.Cast<object>().Any();
            Footer = isEmpty ? EmptyLayout : null;
        }
    }
}
