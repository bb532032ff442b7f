/*
 * Exposes the app's package name, name, version and build, and can open the app's settings screen.
 */
using System;
namespace BrariNor.Xamarin.Core.Essentails
{
    public interface IAppInfo
    {
        void ShowSettingsUI();

        string PackageName { get; }

        string Name { get; }

        string VersionString { get; }

        Version Version { get; }

        string BuildString { get; }
    }
}
