using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrariNor.Xamarin.Core.View.ViewComponents
{    
    public partial class LoadingViewComponent : ContentView
    {
        /// <summary>
        /// Hosts an ActivityIndicator that runs while the BindingContext's IsBusy is set.
        /// </summary>
        public LoadingViewComponent()
        {
            InitializeComponent();
        }
    }
}
