/*
 * Forwards each IVibration call unchanged to the static Xamarin.Essentials Vibration class. The
 * members are explicit interface implementations, so they can be called only through an IVibration
 * reference.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace BrariNor.Xamarin.Core.Essentails
{
    [ExcludeFromCodeCoverage]
    public class VibrationImplementation : IEssentialsImplementation, IVibration
    {
        void IVibration.Vibrate() =>
            global::Xamarin.Essentials.Vibration.Vibrate();
        void IVibration.Vibrate(double duration) =>
            global::Xamarin.Essentials.Vibration.Vibrate(duration);
        void IVibration.Vibrate(TimeSpan duration) =>
            global::Xamarin.Essentials.Vibration.Vibrate(duration);
        void IVibration.Cancel() =>
            global::Xamarin.Essentials.Vibration.Cancel();
    }
}
