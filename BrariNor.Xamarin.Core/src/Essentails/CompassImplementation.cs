/*
 * Each explicit ICompass member forwards to the static Xamarin.Essentials Compass class, so all
 * instances share one compass sensor.
 */
using System.Diagnostics.CodeAnalysis;
using Xamarin.Essentials;

namespace BrariNor.Xamarin.Core.Essentails
{
    [ExcludeFromCodeCoverage]
    public class CompassImplementation : IEssentialsImplementation, ICompass
    {
        /// <summary>
        /// This overload calls the single-argument Essentials overload, so Essentials decides
        /// whether the low-pass filter is applied.
        /// </summary>
        void ICompass.Start(SensorSpeed sensorSpeed)
        {
            Compass.Start(sensorSpeed);
        }

        void ICompass.Start(SensorSpeed sensorSpeed, bool applyLowPassFilter)
        {
            Compass.Start(sensorSpeed, applyLowPassFilter);
        }

        void ICompass.Stop()
        {
            Compass.Stop();
        }

        bool ICompass.IsMonitoring => Compass.IsMonitoring;
    }
}
