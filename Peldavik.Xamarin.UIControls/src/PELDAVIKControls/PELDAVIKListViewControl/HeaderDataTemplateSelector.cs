using Xamarin.Forms;

namespace Peldavik.Xamarin.UIControls.PELDAVIKControls.PELDAVIKListViewControl
{
    /// <summary>Header data template selector.</summary>
    public class HeaderDataTemplateSelector : DataTemplateSelector
    {
        /// <summary>Gets or sets the circle header.</summary>
        /// <value>The circle header.</value>
        public DataTemplate CircleHeader { get; set; }

        /// <summary>Gets or sets the square header.</summary>
        /// <value>The square header.</value>
        public DataTemplate SquareHeader { get; set; }

        /// <summary>Selects the header template based on the current list type.</summary>
        /// <param name="item">The item.</param>
        /// <param name="container">The container.</param>
        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            // Only the square type has its own header. The swipe circle type has no header
            // template and shares the circle one below.
            if (PeldavikSimpleImageListView.listType == PeldavikListViewTypeEnum.SquareImageCell)
            {
                return SquareHeader;
            }
            // Every other list type uses the circle header.
            return CircleHeader;
        }
    }
}
