/*
 * Gets the last known location or a fresh one, optionally shaped by a GeolocationRequest.
 */
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace BrariNor.Xamarin.Core.Essentails
{
    public interface IGeolocation
    {
        Task<Location> GetLastKnownLocationAsync();
        Task<Location> GetLocationAsync();
        Task<Location> GetLocationAsync(GeolocationRequest request);
        /// <summary>
        /// This overload also takes a CancellationToken to abandon the lookup.
        /// </summary>
        Task<Location> GetLocationAsync(GeolocationRequest request, CancellationToken cancelToken);
    }
}
