using Xamarin.Forms;

namespace Peldavik.Xamarin.UIControls.BaseControls
{
    /// <summary>
    /// The library's own label, so a platform renderer can be registered for it.
    /// </summary>
    public class PELDAVIKLabel : Label
    {
    }
}
