/*
 * Puts access to the main screen's Xamarin.Essentials DisplayInfo behind an interface.
 */
using Xamarin.Essentials;

namespace LorleVo.Services
{
	public interface IDeviceDisplay
    {
        DisplayInfo MainDisplayInfo { get; }
    }
}
