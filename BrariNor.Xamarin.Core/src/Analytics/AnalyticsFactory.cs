/*
 * Forwards analytics calls to every ILogAnalytics implementation registered with IocHelper,
 * resolving that list again on each call. SetupAnalytics calls Setup on each implementation. The
 * one exception is an instance whose runtime type is named FirebaseImplementation: it is set up
 * only when the platform's Analytics.FirebaseAnalytics is present. Otherwise its registration is
 * removed and the provider rebuilt, so lookups after SetupAnalytics leave it out. Calls made
 * before SetupAnalytics still reach that instance.
 */
using System;
using System.Collections.Generic;
using BrariNor.Xamarin.Core.BYPlatformServices;
using BrariNor.Xamarin.Core.DependencyInjection;
using System.Linq;

namespace BrariNor.Xamarin.Core.Analytics
{
    public class AnalyticsFactory : IAnalyticsFactory
    {
        public void SetupAnalytics()
        {
            var platformService = IocHelper.Resolve<IBYPlatformServices>();
            var analyticsList = IocHelper.GetAllInstance<ILogAnalytics>();

            foreach (var obj in analyticsList)
            {
                // Exact match on the short type name, so any other name, including a subclass,
                // goes to the else branch and is set up unconditionally.
                if (obj.GetType().Name.Equals("FirebaseImplementation"))
                {
                    if(platformService.Analytics.FirebaseAnalytics != null)
                        obj.Setup();
                    else
                    {
                        // Matches the registration by the end of the full type name, so any type
                        // whose full name ends in FirebaseImplementation qualifies and only the
                        // first such descriptor is removed; a null ServiceCollection skips the
                        // removal.
                        var desriptor = IocHelper.ServiceCollection?.FirstOrDefault(x => x.ImplementationType?.FullName != null && x.ImplementationType.FullName.EndsWith("FirebaseImplementation"));
                        if (desriptor != null)
                        {
                            IocHelper.ServiceCollection.Remove(desriptor);
                            // The rebuild makes the removal reach later resolutions; the instance
                            // already in analyticsList stays there for this loop but is never set
                            // up.
                            IocHelper.BuildServiceProvider();
                        }
                    }   
                }
                else
                    obj.Setup();
            }
        }

        public void LogEvent(string EventCategory, string EventAction, string TypeOfEvent)
        {
            var analyticsList = IocHelper.GetAllInstance<ILogAnalytics>();

            foreach (var obj in analyticsList)
            {
                // The first pass strips every "ViewModel", so "LoginViewModel" becomes "Login" and
                // later passes find nothing to replace; a null category throws once any
                // implementation is registered.
                if (EventCategory.Contains("ViewModel"))
                {
                    EventCategory = EventCategory.Replace("ViewModel","");
                }
                obj.LogEvent(EventCategory, EventAction, TypeOfEvent);
            }

        }

        public void LogException(Exception data, IDictionary<string, string> properties = null)
        {
            var analyticsList = IocHelper.GetAllInstance<ILogAnalytics>();

            foreach (var obj in analyticsList)
            {
                obj.LogException(data, properties);
            }
        }

        public void LogUserDetails(Dictionary<string, string> userAnalytics)
        {
            var analyticsList = IocHelper.GetAllInstance<ILogAnalytics>();

            foreach (var obj in analyticsList)
            {
                obj.LogUserDetails(userAnalytics);
            }
        }

        public void TrackScreen(string screen)
        {
            var analyticsList = IocHelper.GetAllInstance<ILogAnalytics>();

            foreach (var obj in analyticsList)
            {
                obj.TrackScreen(screen);
            }

        }
    }
}
