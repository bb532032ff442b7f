/*
 * Implements IUIControls with no members of its own.
 */
using Peldavik.Xamarin.Interface.UIControls;

namespace Peldavik.Xamarin.UIControls
{
    public class UIControlsImplementation : IUIControls
    {
    }
}
