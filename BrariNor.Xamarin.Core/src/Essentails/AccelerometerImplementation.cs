/*
 * Each explicit IAccelerometer member forwards to the static Xamarin.Essentials Accelerometer
 * class, and the class holds no state of its own, so every instance controls the same sensor.
 */
using System.Diagnostics.CodeAnalysis;
using Xamarin.Essentials;

namespace BrariNor.Xamarin.Core.Essentails
{
    [ExcludeFromCodeCoverage]
    public class AccelerometerImplementation : IEssentialsImplementation, IAccelerometer
    {
        void IAccelerometer.Start(SensorSpeed sensorSpeed)
        {
            Accelerometer.Start(sensorSpeed);
        }

        void IAccelerometer.Stop()
        {
            Accelerometer.Stop();
        }

        bool IAccelerometer.IsMonitoring => Accelerometer.IsMonitoring;
    }
}
