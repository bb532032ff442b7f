using Xamarin.Forms;

namespace Peldavik.Xamarin.UIControls.PELDAVIKControls.PELDAVIKListViewControl
{
    /// <summary>Image data template selector.</summary>
    public class ImageDataTemplateSelector : DataTemplateSelector
    {
        /// <summary>Gets or sets the circle image.</summary>
        /// <value>The circle image.</value>
        public DataTemplate CircleImage { get; set; }

        /// <summary>Gets or sets the square image.</summary>
        /// <value>The square image.</value>
        public DataTemplate SquareImage { get; set; }

        /// <summary>Gets or sets the swipe circle image.</summary>
        /// <value>The swipe circle image.</value>
        public DataTemplate SwipeCircleImage { get; set; }

        /// <summary>Selects the template for the item based on the current list type.</summary>
        /// <param name="item">The item.</param>
        /// <param name="container">The container.</param>
        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            // The choice reads the list view's static list type instead of the item or container,
            // so every row gets the same template for the current type.
            if (PeldavikSimpleImageListView.listType == PeldavikListViewTypeEnum.SquareImageCell)
            {
                return SquareImage;
            }
            else if (PeldavikSimpleImageListView.listType == PeldavikListViewTypeEnum.SwipeCircleImageCell)
            {
                return SwipeCircleImage;
            }
            // Every list type not matched above falls back to the circle template.
            return CircleImage;
        }
    }
}
