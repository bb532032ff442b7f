/*
 * Code-behind for a ContentView whose whole layout is defined in its paired XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Peldavik.Xamarin.Core.View.ViewComponents
{
    public partial class LoadingViewComponent : ContentView
    {
        public LoadingViewComponent()
        {
            InitializeComponent();
        }
    }
}
