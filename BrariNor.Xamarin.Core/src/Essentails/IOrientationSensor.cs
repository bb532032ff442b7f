/*
 * Starts and stops the orientation sensor at a SensorSpeed and reports whether it is monitoring.
 */
using Xamarin.Essentials;

namespace BrariNor.Xamarin.Core.Essentails
{
    public interface IOrientationSensor
    {
        void Start(SensorSpeed sensorSpeed);
        void Stop();
        bool IsMonitoring { get; }
    }
}
