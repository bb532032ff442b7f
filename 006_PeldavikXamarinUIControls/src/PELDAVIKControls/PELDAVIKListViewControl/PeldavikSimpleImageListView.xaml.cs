using Peldavik.Xamarin.UIControls.ContentViewBase;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace Peldavik.Xamarin.UIControls.PELDAVIKControls.PELDAVIKListViewControl
{
    [XamlFilePath("PELDAVIKControls/PELDAVIKListViewControl/PeldavikSimpleImageListView.xaml")]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PeldavikSimpleImageListView : BaseControlContentView
    {
        /// <summary>
        /// The base control constructor runs before this one; this constructor adds no setup of its
        /// own.
        /// </summary>
        public PeldavikSimpleImageListView()
        {
        }
    }
}
