/*
 * Holds the sequence of items a list is given; the plain implementation keeps whatever is
 * assigned, null included, and raises no notification of its own.
 */
using System.Collections;

namespace Peldavik.Xamarin.UIControls.PELDAVIKControls.PELDAVIKListViewControl
{
    /// <summary>
    /// The items a list shows.
    /// </summary>
    public interface IListViewDataSource
    {
        IEnumerable ItemList { get; set; }
    }

    public class ListViewDataSource : IListViewDataSource
    {
        public IEnumerable ItemList { get; set; }
    }
}
