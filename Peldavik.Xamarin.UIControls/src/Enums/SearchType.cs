/*
 * When a search runs: on text change, on search click, or Both.
 */
namespace Peldavik.Xamarin.UIControls.Enums
{
    public enum SearchType
    {
        OnTextChanged,
        OnSearchClicked,
        Both
    }
}
