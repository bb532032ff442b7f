/*
 * One analytics back end; AnalyticsFactory calls Setup from SetupAnalytics and forwards each
 * tracking and logging call to every registered implementation.
 */
using System;
using System.Collections.Generic;

namespace BrariNor.Xamarin.Core.Analytics
{
    public interface ILogAnalytics
    {
        void Setup();
        void TrackScreen(string screen);
        void LogEvent(string EventCategory, string EventAction, string TypeOfEvent);
        void LogException(Exception data, IDictionary<string, string> properties = null);
        void LogUserDetails(Dictionary<string, string> userAnalytics);
    }
}
