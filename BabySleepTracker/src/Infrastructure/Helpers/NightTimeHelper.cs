/*
 * Keeps the daytime window as two TimeSpan strings in settings. Night is any time of day outside
 * that window, tested against the current time or a given one.
 */
using System;
using BabySleepTracker.Data.Infrastructure.Helpers;
using BabySleepTracker.Data.Infrastructure.Settings;

namespace BabySleepTracker.Infrastructure.Helpers
{
    public static class NightTimeHelper
    {
        public static TimeSpan DayTimeEnd
        {
            get => TimeSpan.Parse(AppSettings.NightSleepBottomBound);
            // The "c" constant format, for example 07:30:00, reads back with TimeSpan.Parse in the
            // getter.
            set => AppSettings.NightSleepBottomBound = value.ToString("c");
        }

        public static TimeSpan DayTimeStart
        {
            get => TimeSpan.Parse(AppSettings.NightSleepTopBound);
            set => AppSettings.NightSleepTopBound = value.ToString("c");
        }

        public static bool IsNightTime()
        {
            return IsNightTime(NodaTimeHelper.Now.TimeOfDay);
        }

        public static bool IsNightTime(TimeSpan time)
        {
            return !TimeSpanHelper.IsIntersected(DayTimeStart, DayTimeEnd, time);
        }
    }
}
