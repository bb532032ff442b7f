/*
 * Two contracts with matching logging members: IAnalyticsFactory is the single entry point callers
 * use, and ILogAnalytics is one analytics backend, which AnalyticsFactory calls in turn for each
 * operation.
 */
using System;
using System.Collections.Generic;

namespace Peldavik.Xamarin.Core.Analytics
{
    public interface IAnalyticsFactory
    {
        void SetupAnalytics();
        void TrackScreen(string screen);
        void LogEvent(string EventCategory, string EventAction, string TypeOfEvent);
        void LogException(Exception data, IDictionary<string, string> properties = null);
        void LogUserDetails(Dictionary<string, string> userAnalytics);
    }

    public interface ILogAnalytics
    {
        /// <summary>
        /// Invoked by AnalyticsFactory.SetupAnalytics for each backend it keeps.
        /// </summary>
        void Setup();
        void TrackScreen(string screen);
        void LogEvent(string EventCategory, string EventAction, string TypeOfEvent);
        void LogException(Exception data, IDictionary<string, string> properties = null);
        void LogUserDetails(Dictionary<string, string> userAnalytics);
    }
}
