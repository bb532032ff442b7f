using System;

namespace BrariNor.Xamarin.Core.Essentails
{
    /// <summary>
    /// The Vibration Interface provides access to the device's Vibrator service.
    /// This allows the device to vibrate for the duration passed into the Vibrate API
    /// </summary>
    public interface IVibration
    {
        /// <summary>
        /// Vibrate for a default period.
        /// </summary>
        void Vibrate();

        /// <summary>
        /// Vibrate for the stated duration
        /// </summary>
        /// <param name="duration">Length of vibration</param>
        void Vibrate(double duration);

        /// <summary>
        /// Vibrate for the stated duration
        /// </summary>
        /// <param name="duration">Length of vibration</param>
        void Vibrate(TimeSpan duration);

        /// <summary>
        /// Cancel the vibration
        /// </summary>
        void Cancel();
    }
}
