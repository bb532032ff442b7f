using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrariNor.Xamarin.Core.View.ViewComponents
{    
    public partial class LoadingViewComponent : ContentView
    {
        /// <summary>
        /// Only hosts an ActivityIndicator; nothing here sets it running.
        /// </summary>
        public LoadingViewComponent()
        {
            InitializeComponent();
        }
    }
}
