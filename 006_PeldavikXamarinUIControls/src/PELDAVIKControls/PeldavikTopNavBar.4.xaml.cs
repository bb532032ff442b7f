using Peldavik.Xamarin.UIControls.ContentViewBase;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace Peldavik.Xamarin.UIControls.PELDAVIKControls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PeldavikTopNavBar : BaseControlContentView
    {
    }
}
