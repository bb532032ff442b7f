/*
 * Entry point to device services, exposing the IDeviceDisplay abstraction.
 */
namespace LorleVo.Services
{
	public interface IEssentialsService
    {
		IDeviceDisplay DeviceDisplay { get; }
	}
}
