using Peldavik.Xamarin.UIControls.ContentViewBase;
using Peldavik.Xamarin.UIControls.PELDAVIKControls.PELDAVIKAlertControl;
using Peldavik.Xamarin.UIControls.PELDAVIKControls.PeldavikListViewControl;
using Peldavik.Xamarin.UIControls.PELDAVIKControls.PELDAVIKLabelControl;
using Peldavik.Xamarin.UIControls.RxBindings;
using Peldavik.Xamarin.UIControls.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static Peldavik.Xamarin.UIControls.Models.DataModels.SimpleListDataModel;
using HorizontalListAlignment = Peldavik.Xamarin.UIControls.PELDAVIKControls.PELDAVIKListViewControl.HorizontalListAlignment;

namespace Peldavik.Xamarin.UIControls.PELDAVIKControls.PELDAVIKListViewControl
{
    [XamlFilePath("PELDAVIKControls/PELDAVIKListViewControl/PeldavikSimpleImageListView.xaml")]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PeldavikSimpleImageListView : BaseControlContentView
    {
    }
}
