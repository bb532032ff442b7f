/*
 * Each explicit IAppInfo member forwards to the static Xamarin.Essentials AppInfo class. The
 * properties are expression-bodied, so every read asks Essentials again and nothing is cached
 * here.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Xamarin.Essentials;

namespace BrariNor.Xamarin.Core.Essentails
{
    [ExcludeFromCodeCoverage]
    public class AppInfoImplementation : IEssentialsImplementation, IAppInfo
    {
        /// <summary>
        /// Opens the platform's settings page for this app through Essentials.
        /// </summary>
        void IAppInfo.ShowSettingsUI()
        {
            AppInfo.ShowSettingsUI();
        }

        string IAppInfo.PackageName => AppInfo.PackageName;

        string IAppInfo.Name => AppInfo.Name;

        string IAppInfo.VersionString => AppInfo.VersionString;

        Version IAppInfo.Version => AppInfo.Version;

        string IAppInfo.BuildString => AppInfo.BuildString;
    }
}
