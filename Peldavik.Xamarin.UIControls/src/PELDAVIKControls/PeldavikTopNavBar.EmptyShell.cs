using Peldavik.Xamarin.UIControls.BaseControls;
using Peldavik.Xamarin.UIControls.ContentViewBase;
using Peldavik.Xamarin.UIControls.Resources;
using Peldavik.Xamarin.UIControls.Helper;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Peldavik.Xamarin.UIControls.PELDAVIKControls
{
    public partial class PeldavikTopNavBar : BaseControlContentView
    {
    }
}
