using Xamarin.Forms;

namespace Peldavik.Xamarin.UIControls.BaseControls
{
    /// <summary>
    /// The list that shows the entry controls' suggestions.
    /// </summary>
    public class PELDAVIKListView : ListView
    {
    }
}
