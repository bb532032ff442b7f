/*
 * Starts and stops the magnetometer at a SensorSpeed and reports whether it is monitoring.
 */
using Xamarin.Essentials;

namespace BrariNor.Xamarin.Core.Essentails
{
    public interface IMagnetometer
    {
        void Start(SensorSpeed sensorSpeed);
        void Stop();
        bool IsMonitoring { get; }
    }
}
