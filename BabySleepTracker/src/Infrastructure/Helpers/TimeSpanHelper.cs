/*
 * Text forms of TimeSpan values and range tests on times of day. Offsets and intervals are stored
 * as "hh:mm" text, with a leading minus for a negative value; parsing also takes "hh:mm:ss", a
 * leading plus, and gives zero for blank or unreadable text. A duration runs from its first
 * argument to its second.
 */
using System;
using System.Globalization;

namespace BabySleepTracker.Infrastructure.Helpers;

public static class TimeSpanHelper
{
    public static TimeSpan StringToTimeSpan(this string value)
    {
        if (string.IsNullOrWhiteSpace(value))
            return TimeSpan.Zero;

        return TimeSpan.TryParse(value.Trim().TrimStart('+'), CultureInfo.InvariantCulture, out var result)
            ? result
            : TimeSpan.Zero;
    }

    public static string TimeSpanToString(this TimeSpan value) =>
        (value < TimeSpan.Zero ? "-" : string.Empty) + value.ToString(@"hh\:mm", CultureInfo.InvariantCulture);

    /// <summary>
    /// Whole hours and minutes of a sum, so hours may pass 24: 26 h 5 min gives "26:05". A null
    /// value gives empty.
    /// </summary>
    public static string ToSumString(TimeSpan? value, string empty = null)
    {
        if (value is null)
            return empty;

        var duration = value.Value.Duration();
        return (value.Value < TimeSpan.Zero ? "-" : string.Empty)
               + $"{(int)duration.TotalHours:D2}:{duration.Minutes:D2}";
    }

    /// <summary>
    /// A time of day as "hh:mm". A null value gives empty.
    /// </summary>
    public static string ToTimeString(TimeSpan? value, string empty = null) =>
        value is null ? empty : value.Value.ToString(@"hh\:mm", CultureInfo.InvariantCulture);

    public static TimeSpan GetDuration(this DateTimeOffset start, DateTimeOffset end) => end - start;

    public static TimeSpan GetDuration(this DateTime start, DateTime end) => end - start;

    /// <summary>
    /// With withBounds true, start and end count as inside; with false, they are excluded.
    /// </summary>
    public static bool In(TimeSpan start, TimeSpan end, TimeSpan value, bool withBounds = true) =>
        withBounds ? start <= value && value <= end : start < value && value < end;

    /// <summary>
    /// Touching ranges count as intersecting, as in DateHelper.IsIntersected.
    /// </summary>
    public static bool IsIntersected(TimeSpan start1, TimeSpan end1, TimeSpan start2, TimeSpan end2) =>
        start2 <= end1 && start1 <= end2;
}
