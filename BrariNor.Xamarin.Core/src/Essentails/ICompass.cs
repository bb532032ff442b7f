/*
 * Starts and stops the compass at a SensorSpeed, optionally with a low-pass filter flag, and
 * reports whether it is monitoring.
 */
using Xamarin.Essentials;

namespace BrariNor.Xamarin.Core.Essentails
{
    public interface ICompass
    {
        void Start(SensorSpeed sensorSpeed);
        void Start(SensorSpeed sensorSpeed, bool applyLowPassFilter);
        void Stop();
        bool IsMonitoring { get; }
    }
}
