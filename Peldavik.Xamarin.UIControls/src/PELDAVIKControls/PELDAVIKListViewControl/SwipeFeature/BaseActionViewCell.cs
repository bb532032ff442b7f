using Xamarin.Forms;

namespace Peldavik.Xamarin.UIControls.PELDAVIKControls.PELDAVIKListViewControl.SwipeFeature
{
    /// <summary>
    /// A row with a content view and, behind it, the actions its ContextTemplate builds.
    /// </summary>
    public abstract class BaseActionViewCell : ViewCell
    {
        public static readonly BindableProperty ContentProperty =
            BindableProperty.Create(nameof(Content), typeof(View), typeof(BaseActionViewCell), null,
                propertyChanged: (bindable, oldValue, newValue) => ((BaseActionViewCell)bindable).OnViewsChanged());

        public static readonly BindableProperty ContextTemplateProperty =
            BindableProperty.Create(nameof(ContextTemplate), typeof(DataTemplate), typeof(BaseActionViewCell), null,
                propertyChanged: (bindable, oldValue, newValue) => ((BaseActionViewCell)bindable).OnViewsChanged());

        public View Content
        {
            get => (View)GetValue(ContentProperty);
            set => SetValue(ContentProperty, value);
        }

        public DataTemplate ContextTemplate
        {
            get => (DataTemplate)GetValue(ContextTemplateProperty);
            set => SetValue(ContextTemplateProperty, value);
        }

        /// <summary>
        /// Closed, or Opened (actions shown).
        /// </summary>
        public ScrollState State { get; protected set; }

        /// <summary>
        /// Lays out the content and the actions again.
        /// </summary>
        protected abstract void OnViewsChanged();
    }
}
