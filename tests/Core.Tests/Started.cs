using System;
using System.Collections.Generic;
using BrariNor.Xamarin.Core;
using BrariNor.Xamarin.Core.Analytics;
using BrariNor.Xamarin.Core.AppStart;
using BrariNor.Xamarin.Core.DependencyInjection;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Stub;

namespace BrariNor.Core.Tests
{
    /// <summary>
    /// Starts the app once as the host does (database plug-in, PlatformCore.Initialize, ByApplication with
    /// PlatformCore.Navigation as its shown main page), with two analytics providers handed in by the "app".
    /// </summary>
    public static class Started
    {
        static Application app;

        public static Application App()
        {
            Phone.Start();
            if (app != null)
                return app;
            // A phone always has its app's local data folder (where the database lives).
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create);
            Constants.BASE_URL = "http://127.0.0.1:9/";
            IocHelper.RegisterSingleton<ILogAnalytics, FirstAnalytics>();
            IocHelper.RegisterSingleton<ILogAnalytics, SecondAnalytics>();
            Peldavik.Xamarin.Database.Sqlite.SQLite.Initialize();
            PlatformCore.Initialize("TEST");
            app = new ByApplication();
            app.MainPage = PlatformCore.Navigation;
            PlatformStub.LoadApplication(app);
            return app;
        }

        public static T Resolve<T>() where T : class
        {
            App();
            return IocHelper.Resolve<T>();
        }
    }

    /// <summary>An analytics provider that records what it is sent.</summary>
    public class RecordingAnalytics : ILogAnalytics
    {
        public readonly List<string> Calls = new List<string>();
        public void Setup() => Calls.Add("setup");
        public void TrackScreen(string screen) => Calls.Add("screen " + screen);
        public void LogEvent(string EventCategory, string EventAction, string TypeOfEvent) => Calls.Add($"event {EventCategory} {EventAction} {TypeOfEvent}");
        public void LogException(Exception data, IDictionary<string, string> properties = null) => Calls.Add("exception " + data.Message);
        public void LogUserDetails(Dictionary<string, string> userAnalytics) => Calls.Add("user " + string.Join(",", userAnalytics.Keys));
    }

    public class FirstAnalytics : RecordingAnalytics { }

    public class SecondAnalytics : RecordingAnalytics { }
}
