/*
 * Content view for the material-style list cell; InitializeComponent builds its layout from
 * compiled XAML.
 */
using LorleVo.Enums;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LorleVo.Components.ListViewControl
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MaterialViewCell : ContentView
    {      
        public MaterialViewCell()
        {
            InitializeComponent();
        }
    }
}
