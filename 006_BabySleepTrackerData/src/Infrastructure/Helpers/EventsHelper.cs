/*
 * Exposes the stored end-interval string as a TimeSpan, reading and converting the preference
 * again on every access.
 */
using System;
using BabySleepTracker.Data.Infrastructure.Settings;

namespace BabySleepTracker.Data.Infrastructure.Helpers
{
    public static class EventsHelper
    {
        public static TimeSpan EndInterval => TimeSpanHelper.FromString(BabySleepTracker.Data.Infrastructure.Settings.EventSettings.EventSettings_EndInterval);
    }
}
