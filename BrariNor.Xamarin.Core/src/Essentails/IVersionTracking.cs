/*
 * Exposes the app's launch history on this device: the current, previous and first-installed
 * version and build, first-launch checks, and the full version and build histories as sequences of
 * strings.
 */
using System.Collections.Generic;

namespace BrariNor.Xamarin.Core.Essentails
{
    /// <summary>
    /// The app versions and builds this device has launched.
    /// </summary>
    public interface IVersionTracking
    {
        void Track();
        bool IsFirstLaunchForVersion(string version);
        bool IsFirstLaunchForBuild(string build);
        bool IsFirstLaunchEver { get; }
        bool IsFirstLaunchForCurrentVersion { get; }
        bool IsFirstLaunchForCurrentBuild { get; }
        string CurrentVersion { get; }
        string CurrentBuild { get; }
        string PreviousVersion { get; }
        string PreviousBuild { get; }
        string FirstInstalledVersion { get; }
        string FirstInstalledBuild { get; }
        IEnumerable<string> VersionHistory { get; }
        IEnumerable<string> BuildHistory { get; }
    }
}
