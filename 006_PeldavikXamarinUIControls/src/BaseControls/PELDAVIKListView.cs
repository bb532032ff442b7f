// Written from its callers: the list that shows the entry controls' suggestions.
using Xamarin.Forms;

namespace Peldavik.Xamarin.UIControls.BaseControls
{
    public class PELDAVIKListView : ListView
    {
    }
}
