/*
 * Exposes the device's model, manufacturer, name, OS version as both string and Version, platform,
 * idiom and device type, all read-only.
 */
using Xamarin.Essentials;
using System;

namespace BrariNor.Xamarin.Core.Essentails
{
    public interface IDeviceInfo
    {
        string Model { get; }
        string Manufacturer { get; }
        string Name { get; }
        string VersionString { get; }
        Version Version { get; }
        DevicePlatform Platform { get; }
        DeviceIdiom Idiom { get; }
        DeviceType DeviceType { get; }
    }
}
