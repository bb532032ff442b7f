using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Peldavik.Xamarin.UIControls.Helpers
{
    /// <summary>
    /// Applies a XAML markup string (its root being the control's type) to a control.
    /// </summary>
    public class MarkupHelper
    {
        public void BuildControlView<TView>(TView view, string markup) where TView : BindableObject
        {
            view.LoadFromXaml(markup);
        }
    }
}
