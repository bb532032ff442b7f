// Stands in for the phone's Xamarin.Essentials: the installed app's identity and its version history.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Xamarin.Essentials
{
    public static class AppInfo
    {
        /// <summary>
        /// These are fixed values; Xamarin.Essentials reads the package name, app name, version and
        /// build from the installed app.
        /// </summary>
        public static string PackageName => "com.brarinor.app";
        public static string Name => "BrariNor";
        public static string VersionString => "1.0.0";
        public static Version Version => new Version(VersionString);
        public static string BuildString => "1";

        /// <summary>
        /// Nothing opens; the "package:" address is only recorded in PhoneStandIn, whereas
        /// Xamarin.Essentials shows the app's settings page.
        /// </summary>
        public static void ShowSettingsUI() => PhoneStandIn.LastOpenedUri = "package:" + PackageName;
    }

    /// <summary>The versions and builds the app has started with, kept in Preferences under their own shared name.</summary>
    public static class VersionTracking
    {
        private const string VersionsKey = "VersionTracking.Versions";
        private const string BuildsKey = "VersionTracking.Builds";
        private static readonly string SharedName = AppInfo.PackageName + ".versiontracking";
        private static readonly object Gate = new object();
        private static State _state;

        private sealed class State
        {
            public bool FirstEver, FirstForVersion, FirstForBuild;
            public List<string> Versions, Builds;
        }

        public static void Track() => Current();

        public static bool IsFirstLaunchEver => Current().FirstEver;
        public static bool IsFirstLaunchForCurrentVersion => Current().FirstForVersion;
        public static bool IsFirstLaunchForCurrentBuild => Current().FirstForBuild;
        public static bool IsFirstLaunchForVersion(string version) => CurrentVersion == version && IsFirstLaunchForCurrentVersion;
        public static bool IsFirstLaunchForBuild(string build) => CurrentBuild == build && IsFirstLaunchForCurrentBuild;

        public static string CurrentVersion => AppInfo.VersionString;
        public static string CurrentBuild => AppInfo.BuildString;
        public static string PreviousVersion => Previous(Current().Versions, CurrentVersion);
        public static string PreviousBuild => Previous(Current().Builds, CurrentBuild);
        public static string FirstInstalledVersion => Current().Versions.FirstOrDefault();
        public static string FirstInstalledBuild => Current().Builds.FirstOrDefault();
        public static IEnumerable<string> VersionHistory => Current().Versions.ToArray();
        public static IEnumerable<string> BuildHistory => Current().Builds.ToArray();

        internal static void Forget()
        {
            lock (Gate)
                _state = null;
        }

        private static string Previous(List<string> history, string current)
        {
            var index = history.LastIndexOf(current);
            return index > 0 ? history[index - 1] : null;
        }

        // The first use in a run reads the history and adds this version and build to it.
        private static State Current()
        {
            lock (Gate)
            {
                if (_state != null)
                    return _state;
                var state = new State
                {
                    FirstEver = !Preferences.ContainsKey(VersionsKey, SharedName) || !Preferences.ContainsKey(BuildsKey, SharedName),
                    Versions = Read(VersionsKey),
                    Builds = Read(BuildsKey),
                };
                state.FirstForVersion = Add(state.Versions, CurrentVersion, VersionsKey);
                state.FirstForBuild = Add(state.Builds, CurrentBuild, BuildsKey);
                return _state = state;
            }
        }

        private static List<string> Read(string key) =>
            Preferences.Get(key, string.Empty, SharedName).Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries).ToList();

        private static bool Add(List<string> history, string value, string key)
        {
            var first = !history.Contains(value);
            if (first)
                history.Add(value);
            Preferences.Set(key, string.Join("|", history), SharedName);
            return first;
        }
    }
}
