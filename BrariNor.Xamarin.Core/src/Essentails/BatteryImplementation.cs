/*
 * Battery readings and battery events come through IBattery by forwarding each explicit member to
 * the static Xamarin.Essentials Battery class. The four properties read Essentials afresh on every
 * access. The two events attach handlers straight to the static Essentials events.
 */
using System.Diagnostics.CodeAnalysis;
using Xamarin.Essentials;

namespace BrariNor.Xamarin.Core.Essentails
{
    [ExcludeFromCodeCoverage]
    public class BatteryImplementation : IEssentialsImplementation, IBattery
    {
        double IBattery.ChargeLevel => Battery.ChargeLevel;

        BatteryState IBattery.State => Battery.State;

        BatteryPowerSource IBattery.PowerSource => Battery.PowerSource;

        EnergySaverStatus IBattery.EnergySaverStatus => Battery.EnergySaverStatus;

        /// <summary>
        /// Handlers are stored on the static Essentials event, so a handler added through one
        /// instance can be removed through any other. It stays subscribed until it is removed.
        /// </summary>
        event System.EventHandler<BatteryInfoChangedEventArgs> IBattery.BatteryInfoChanged
        {
            add
            {
                Battery.BatteryInfoChanged += value;
            }

            remove
            {
                Battery.BatteryInfoChanged -= value;
            }
        }
        /// <summary>
        /// This event works like BatteryInfoChanged: handlers go straight onto the static
        /// Essentials event.
        /// </summary>
        event System.EventHandler<EnergySaverStatusChangedEventArgs> IBattery.EnergySaverStatusChanged
        {
            add
            {
                Battery.EnergySaverStatusChanged += value;
            }

            remove
            {
                Battery.EnergySaverStatusChanged -= value;
            }
        }
    }
}
