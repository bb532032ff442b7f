using Xamarin.Forms;

namespace Peldavik.Xamarin.UIControls.BaseControls
{
    /// <summary>
    /// The library's own box view, drawn on Android by PELDAVIKBoxViewRenderer.
    /// </summary>
    public class PELDAVIKBoxView : BoxView
    {
    }
}
