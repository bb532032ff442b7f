/*
 * Starts and stops the barometer at a SensorSpeed and reports whether it is monitoring.
 */
using Xamarin.Essentials;

namespace BrariNor.Xamarin.Core.Essentails
{
    public interface IBarometer
    {
        void Start(SensorSpeed sensorSpeed);
        void Stop();
        bool IsMonitoring { get; }
    }
}
