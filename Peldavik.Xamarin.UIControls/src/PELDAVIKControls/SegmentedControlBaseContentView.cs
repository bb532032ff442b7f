/*
 * An empty subclass of BaseControlContentView, with a constructor that takes no parameters and
 * does nothing.
 */
using Peldavik.Xamarin.UIControls.ContentViewBase;
using Xamarin.Forms;

namespace Peldavik.Xamarin.UIControls.PELDAVIKControls
{
    public class SegmentedControlBaseContentView : BaseControlContentView
    {
        public SegmentedControlBaseContentView()
        {
        }
    }
}
