/*
 * Data grid sort order; None is zero, so an unset field holds None.
 */
namespace Xamarin.Forms.DataGrid.Utils
{
    public enum SortingOrder
    {
        None,
        Ascendant,
        Descendant
    }
}
