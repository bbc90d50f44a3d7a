/*
 * The day-time window is stored in preferences as strings in the "c" format, such as 07:00:00. Its
 * bounds are exposed as TimeSpans and used to classify times of day and to place the day's start
 * and end on a given date.
 */
using System;
using BabySleepTracker.Infrastructure.Preferences;

namespace BabySleepTracker.Infrastructure.Helpers;

public static class DayTimeHelper
{
    public static TimeSpan DayTimeEnd
    {
        // Parse throws if the stored string is not a valid TimeSpan. The setters write the "c"
        // format, which Parse reads back.
        get => TimeSpan.Parse(global::BabySleepTracker.Infrastructure.Preferences.AppPreferences.NightSleepBottomBound);
        set => global::BabySleepTracker.Infrastructure.Preferences.AppPreferences.NightSleepBottomBound = value.ToString("c");
    }

    public static TimeSpan DayTimeStart
    {
        get => TimeSpan.Parse(global::BabySleepTracker.Infrastructure.Preferences.AppPreferences.NightSleepTopBound);
        set => global::BabySleepTracker.Infrastructure.Preferences.AppPreferences.NightSleepTopBound = value.ToString("c");
    }
    
    public static bool IsNightTime(TimeSpan time)
    {
        // Night is any time that the window check rejects.
        return !TimeSpanHelper.In(DayTimeStart, DayTimeEnd, time);
    }
    
    /// <summary>
    /// Strict comparison, so the start time itself counts as day time.
    /// </summary>
    public static bool IsBeforeDayTime(TimeSpan time)
    {
        return time < DayTimeStart;
    }
    
    public static bool IsAfterDayTime(TimeSpan time)
    {
        return time > DayTimeEnd;
    }
        
    public static DateTime DayStart(this DateTime date)
    {
        return date.Date.Add(DayTimeStart);
    }

    public static DateTime DayEnd(this DateTime date)
    {
        return date.Date.Add(DayTimeEnd);
    }
}
