using Peldavik.Xamarin.UIControls.ContentViewBase;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Peldavik.Xamarin.UIControls.PELDAVIKControls.PELDAVIKListViewControl
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PeldavikSimpleImageListView : BaseControlContentView
    {
        
    }
}
