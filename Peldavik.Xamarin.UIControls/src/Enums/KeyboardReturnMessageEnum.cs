/*
 * Keyboard return-key labels, numbered from Go (0) to Search (4).
 */
namespace Peldavik.Xamarin.UIControls.Enums
{
    public enum KeyboardReturnMessageEnum
    {
        Go,
        Next,
        Done,
        Send,
        Search
    }
}
