/*
 * Builds DateTimeOffset values from UTC or local clock readings and tests whether offset-based
 * ranges overlap. Comparisons between DateTimeOffset values work on instants, so ranges in
 * different offsets compare correctly.
 */
using System;

namespace BabySleepTracker.Infrastructure.Helpers;

public static class DateTimeOffsetHelper
{
    public static DateTimeOffset CreateFromUtc(DateTime utc, TimeSpan offset)
    {
        // The clock fields are read as UTC whatever the input's Kind, and milliseconds are
        // dropped. The value is then shifted, so 10:00:00 with +03:00 becomes 13:00:00+03:00.
        var date = new DateTimeOffset(utc.Year, utc.Month, utc.Day, utc.Hour, utc.Minute, utc.Second, TimeSpan.Zero);
        var result = date.ToOffset(offset);
        return result;
    }

    public static DateTimeOffset CreateFromUtc(DateTimeOffset utc, TimeSpan offset)
    {
        // The input's own offset is ignored: its clock reading is treated as UTC, so 10:00+02:00
        // becomes 10:00 UTC before the shift.
        var date = new DateTimeOffset(utc.Year, utc.Month, utc.Day, utc.Hour, utc.Minute, utc.Second, TimeSpan.Zero);
        var result = date.ToOffset(offset);
        return result;
    }
        
    public static DateTimeOffset CreateFromLocal(DateTime local, TimeSpan offset)
    {
        // Keeps the clock fields and only attaches the offset, so 10:00 with +03:00 stays
        // 10:00+03:00, which is 07:00 UTC; sub-second parts are dropped.
        return new DateTimeOffset(local.Year, local.Month, local.Day, local.Hour, local.Minute, local.Second, offset);
    }

    public static bool IsEqualsByYearAndMonth(DateTimeOffset date1, DateTimeOffset date2)
    {
        return date1.Year == date2.Year && date1.Month == date2.Month;
    }

    public static TimeSpan GetIntersection(DateTimeOffset start1, DateTimeOffset end1, DateTimeOffset start2, DateTimeOffset end2)
    {
        if (!IsIntersected(start1, end1, start2, end2))
            return TimeSpan.Zero;

        var intersection = (end1 < end2 ? end1 : end2) - (start1 > start2 ? start1 : start2);

        return intersection;
    }
        
    public static bool IsIntersected(this DateTimeOffset start1, DateTimeOffset end1, DateTimeOffset start2, DateTimeOffset end2)
    {
        return start2 <= end1 && start1 <= end2;
    }
        
    /// <summary>
    /// Inclusive at both ends.
    /// </summary>
    public static bool IsIntersected(this DateTimeOffset start, DateTimeOffset end, DateTimeOffset date)
    {
        return start <= date && date <= end;
    }
}
