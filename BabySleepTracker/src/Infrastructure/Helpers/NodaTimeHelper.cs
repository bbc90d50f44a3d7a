/*
 * The app's clock. Now and Today are the wall time in the offset the app works in
 * (TimeZoneHelper.SelectedOffset), so a manually chosen time zone moves "today" with it. Periods
 * between two dates and the offsets of time zones come from NodaTime.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NodaTime;
using NodaTime.TimeZones;

namespace BabySleepTracker.Infrastructure.Helpers;

public static class NodaTimeHelper
{
    public static DateTime UtcNow => SystemClock.Instance.GetCurrentInstant().ToDateTimeUtc();

    public static DateTime Now => DateTime.SpecifyKind(UtcNow.Add(TimeZoneHelper.SelectedOffset), DateTimeKind.Local);

    public static DateTime Today => Now.Date;

    public static bool IsToday(this DateTime date) => date.Date == Today;

    public static bool IsYesterday(this DateTime date) => date.Date == Today.AddDays(-1);

    public static bool IsTomorrow(this DateTime date) => date.Date == Today.AddDays(1);

    /// <summary>
    /// The device's own UTC offset at this moment, daylight saving included.
    /// </summary>
    public static TimeSpan GetCurrentTimeZoneOffset() =>
        DateTimeZoneProviders.Tzdb.GetSystemDefault()
            .GetUtcOffset(SystemClock.Instance.GetCurrentInstant())
            .ToTimeSpan();

    /// <summary>
    /// The UTC offsets that the canonical time zones have at the given moment, one per offset.
    /// </summary>
    public static IEnumerable<TimeSpan> GetCanonicalOffsets(DateTime utc)
    {
        var instant = Instant.FromDateTimeUtc(DateTime.SpecifyKind(utc, DateTimeKind.Utc));
        var source = TzdbDateTimeZoneSource.Default;

        return source.CanonicalIdMap.Values
            .Distinct()
            .Select(id => source.ForId(id).GetUtcOffset(instant).ToTimeSpan())
            .Distinct();
    }

    /// <summary>
    /// The calendar period from start to end in the given units; the times of day count too.
    /// </summary>
    public static Period GetPeriod(DateTime start, DateTime end, PeriodUnits units) =>
        Period.Between(LocalDateTime.FromDateTime(start), LocalDateTime.FromDateTime(end), units);
}
