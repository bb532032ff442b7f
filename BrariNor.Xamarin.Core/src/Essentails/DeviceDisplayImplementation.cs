/*
 * Each explicit IDeviceDisplay member forwards to the static Xamarin.Essentials DeviceDisplay
 * class. That covers the keep-screen-on flag, the main display's metrics and their change event.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Xamarin.Essentials;

namespace BrariNor.Xamarin.Core.Essentails
{
    [ExcludeFromCodeCoverage]
    public class DeviceDisplayImplementation : IEssentialsImplementation, IDeviceDisplay
    {
        #region Methods

        /// <summary>
        /// Both accessors go straight to Essentials, so a value set through any instance is seen by
        /// every other and by direct Essentials callers.
        /// </summary>
        bool IDeviceDisplay.KeepScreenOn
        {
            get => DeviceDisplay.KeepScreenOn;
            set => DeviceDisplay.KeepScreenOn = value;
        }

        DisplayInfo IDeviceDisplay.MainDisplayInfo => DeviceDisplay.MainDisplayInfo;

        /// <summary>
        /// Subscriptions land on the static Essentials event and persist until removed through any
        /// instance.
        /// </summary>
        event EventHandler<DisplayInfoChangedEventArgs> IDeviceDisplay.MainDisplayInfoChanged
        {
            add
            {
                DeviceDisplay.MainDisplayInfoChanged += value;
            }

            remove
            {
                DeviceDisplay.MainDisplayInfoChanged -= value;
            }
        }

        #endregion Methods
    }
}
