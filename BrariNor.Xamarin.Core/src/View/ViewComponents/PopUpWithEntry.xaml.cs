/*
 * Code-behind for a XAML-compiled content view whose constructor only loads the view's markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrariNor.Xamarin.Core.View.ViewComponents
{    
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PopUpWithEntry : ContentView
    {
        public PopUpWithEntry()
        {
            InitializeComponent();
        }
    }
}
