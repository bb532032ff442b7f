/*
 * Code-behind for a ContentView with no logic of its own; its paired XAML is compiled at build
 * time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Peldavik.Xamarin.Core.View.ViewComponents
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
