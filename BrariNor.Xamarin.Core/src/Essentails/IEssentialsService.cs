/*
 * Exposes six read-only strings: platform, OS version, device name, build version, package name
 * and app name.
 */
namespace BrariNor.Xamarin.Core.Essentails
{
    public interface IEssentialsService
    {
        string Platform { get; }
        string OSVersion { get; }
        string DeviceName { get; }
        string BuildVersion { get; }
        string PackageName { get; }
        string AppName { get; }
    }
}
