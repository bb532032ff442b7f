/*
 * Analytics entry point that AnalyticsFactory fans out to every registered ILogAnalytics;
 * SetupAnalytics prepares the implementations.
 */
using System;
using System.Collections.Generic;

namespace BrariNor.Xamarin.Core.Analytics
{
    public interface IAnalyticsFactory
    {
        void SetupAnalytics();
        void TrackScreen(string screen);

        void LogEvent(string EventCategory, string EventAction, string TypeOfEvent);
        void LogException(Exception data, IDictionary<string, string> properties = null);

        void LogUserDetails(Dictionary<string, string> userAnalytics);
    }
}
