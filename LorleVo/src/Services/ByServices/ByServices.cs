/*
 * Gives the controls a device-display source through interfaces, so code can read it without
 * calling Xamarin.Essentials directly.
 */
using Xamarin.Essentials;

namespace LorleVo.Services.ByServices
{
    /// <summary>
    /// The Essentials wrappers the controls read the device through.
    /// </summary>
    public static class ByServices
    {
        public static IEssentialsService Essentials { get; } = new EssentialsService();

        class EssentialsService : IEssentialsService
        {
            public IDeviceDisplay DeviceDisplay { get; } = new DeviceDisplayService();
        }

        class DeviceDisplayService : IDeviceDisplay
        {
            /// <summary>
            /// Reads the live value on each access, so rotation or a display change is seen on the
            /// next read.
            /// </summary>
            public DisplayInfo MainDisplayInfo => Xamarin.Essentials.DeviceDisplay.MainDisplayInfo;
        }
    }
}
