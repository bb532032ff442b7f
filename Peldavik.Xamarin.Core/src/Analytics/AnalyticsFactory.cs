/*
 * Fans every analytics call out to all ILogAnalytics implementations resolved from IocHelper.
 * SetupAnalytics calls Setup on each implementation, with one exception for the Firebase
 * implementation. That one is set up only when platform services expose FirebaseAnalytics;
 * otherwise its registration is removed from the service collection and the provider is rebuilt.
 * The logging methods resolve the implementations afresh on every call instead of keeping a list.
 */
using System.Collections.Generic;

namespace Peldavik.Xamarin.Core.Analytics
{
    using System;
    using System.Linq;
    using DependencyInjection;
    using PELDAVIKPlatformServices;
    public class AnalyticsFactory : IAnalyticsFactory
    {
        public void SetupAnalytics()
        {
            var peldavikPlatformServices = IocHelper.Resolve<IJDAPlatformServices>();
            var getAllAnalytics = IocHelper.GetAllInstance<ILogAnalytics>();
            foreach (ILogAnalytics analytics in getAllAnalytics)
            {
                // Matches the runtime type's simple name exactly, while the removal below matches
                // the full name by suffix.
                if (analytics.GetType().Name.Equals("FirebaseImplementation"))
                {
                    if (peldavikPlatformServices.FirebaseAnalytics != null)
                    {
                        analytics.Setup();
                    }
                    else
                    {
                        // Picks the first registration whose implementation type's full name ends
                        // with FirebaseImplementation; if ServiceCollection is null, obj stays
                        // null and nothing is removed.
                        var obj = IocHelper.ServiceCollection
                            ?.FirstOrDefault(x => x.ImplementationType?.FullName != null && x.ImplementationType.FullName.EndsWith("FirebaseImplementation"));
                        if (obj != null)
                        {
                            IocHelper.ServiceCollection.Remove(obj);
                            IocHelper.BuildServiceProvider();
                        }
                    }
                }
                else
                {
                    analytics.Setup();
                }
            }
        }

        public void LogEvent(string EventCategory, string EventAction, string TypeOfEvent)
        {
            var getAllAnalytics = IocHelper.GetAllInstance<ILogAnalytics>();
            foreach (var analytics in getAllAnalytics)
            {
                // Strips every occurrence of ViewModel from the category, so LoginViewModel
                // becomes Login. After the first pass the check is false, so every implementation
                // receives the same stripped value.
                if (EventCategory.Contains("ViewModel"))
                {
                    EventCategory = EventCategory.Replace("ViewModel", "");
                }

                analytics.LogEvent(EventCategory, EventAction, TypeOfEvent);
            }
        }

        public void LogException(Exception data, IDictionary<string, string> properties = null)
        {
            var getAllAnalytics = IocHelper.GetAllInstance<ILogAnalytics>();
            foreach (var analytics in getAllAnalytics)
            {
                analytics.LogException(data, properties);
            }
        }

        public void LogUserDetails(Dictionary<string, string> userAnalytics)
        {
            var getAllAnalytics = IocHelper.GetAllInstance<ILogAnalytics>();
            foreach (ILogAnalytics analytics in getAllAnalytics)
            {
                analytics.LogUserDetails(userAnalytics);
            }
        }

        public void TrackScreen(string screen)
        {
            var getAllAnalytics = IocHelper.GetAllInstance<ILogAnalytics>();
            foreach (var analytics in getAllAnalytics)
            {
                analytics.TrackScreen(screen);
            }
        }
    }
}
