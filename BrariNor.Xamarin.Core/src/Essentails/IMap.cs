/*
 * Opens a map at a Location, a latitude/longitude pair or a Placemark; each form has a second
 * overload that adds MapLaunchOptions.
 */
using System.Threading.Tasks;
using Xamarin.Essentials;


namespace BrariNor.Xamarin.Core.Essentails
{
    public interface IMap
    {
        Task OpenAsync(Location location);
        Task OpenAsync(Location location, MapLaunchOptions options);
        Task OpenAsync(double latitude, double longitude);
        Task OpenAsync(double latitude, double longitude, MapLaunchOptions options);
        Task OpenAsync(Placemark placemark);
        Task OpenAsync(Placemark placemark, MapLaunchOptions options);
    }
}
