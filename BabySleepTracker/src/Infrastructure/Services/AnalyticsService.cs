/*
 * Sends navigation and informational messages to App Center Analytics as events whose names start
 * with a bracketed tag, for example "[NAV] Home->Settings" or "[INFO] some text".
 */
using BabySleepTracker.Infrastructure.Interfaces;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using System.Collections.Generic;

namespace BabySleepTracker.Infrastructure.Services
{
    public sealed class AnalyticsService : IAnalyticsService
    {
        public void OnNavigation(string from, string to)
        {
            Analytics.TrackEvent("[NAV] " + from + "->" + to);
        }

        public void Info(string text, string prefix = "INFO")
        {
            Analytics.TrackEvent($"[{prefix}] " + text);
        }

        public void Info(string text, IDictionary<string, string> info, string prefix = "INFO")
        {
            // A null property dictionary is never passed on; the event is tracked through the
            // tag-only overload instead, so it still appears without properties.
            if (info != null)
            {
                Analytics.TrackEvent($"[{prefix}] " + text, info);
            }
            else
            {
                Info(text, prefix);
            }
        }
    }
}
