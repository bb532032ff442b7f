/*
 * Turns the flashlight on and off asynchronously.
 */
using System.Threading.Tasks;

namespace BrariNor.Xamarin.Core.Essentails
{
    public interface IFlashlight
    {
        Task TurnOnAsync();
        Task TurnOffAsync();
    }
}
