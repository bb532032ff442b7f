/*
 * Starts and stops the accelerometer at a SensorSpeed and reports whether it is monitoring.
 */
using Xamarin.Essentials;

namespace BrariNor.Xamarin.Core.Essentails
{
    public interface IAccelerometer
    {
        void Start(SensorSpeed sensorSpeed);
        void Stop();
        bool IsMonitoring { get; }
    }
}
