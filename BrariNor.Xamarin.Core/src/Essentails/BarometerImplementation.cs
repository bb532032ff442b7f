/*
 * Each explicit IBarometer member forwards to the static Xamarin.Essentials Barometer class, and
 * no state is kept here, so every instance starts and stops the same sensor.
 */
using System.Diagnostics.CodeAnalysis;
using Xamarin.Essentials;

namespace BrariNor.Xamarin.Core.Essentails
{
    [ExcludeFromCodeCoverage]
    public class BarometerImplementation : IEssentialsImplementation, IBarometer
    {
        void IBarometer.Start(SensorSpeed sensorSpeed)
        {
            Barometer.Start(sensorSpeed);
        }

        void IBarometer.Stop()
        {
            Barometer.Stop();
        }

        bool IBarometer.IsMonitoring => Barometer.IsMonitoring;
    }
}
