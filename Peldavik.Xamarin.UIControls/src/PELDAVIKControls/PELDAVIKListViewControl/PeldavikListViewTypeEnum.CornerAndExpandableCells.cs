/*
 * Names the five row layouts a PeldavikSimpleImageListView can use, chosen through its ControlType
 * property.
 */
namespace Peldavik.Xamarin.UIControls.PELDAVIKControls.PELDAVIKListViewControl
{
        public enum PeldavikListViewTypeEnum
        {
            CircleImageViewCell,
            EndCornerImageViewCell,
            ExpandableViewCell,
            SwipeListViewCell,
            CornerImageViewCell
        }
    
}
