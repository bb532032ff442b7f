/*
 * Exposes the battery's charge level, state, power source and energy-saver status, with events
 * raised when battery info or energy-saver status changes.
 */
using System;
using Xamarin.Essentials;

namespace BrariNor.Xamarin.Core.Essentails
{
    public interface IBattery
    {
        double ChargeLevel { get; }
        BatteryState State { get; }
        BatteryPowerSource PowerSource { get; }
        EnergySaverStatus EnergySaverStatus { get; }
        event EventHandler<BatteryInfoChangedEventArgs> BatteryInfoChanged;
        event EventHandler<EnergySaverStatusChangedEventArgs> EnergySaverStatusChanged;
    }
}
