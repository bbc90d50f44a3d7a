/*
 * Holds sleep and wake norms for an age range from MonthMin to MonthMax. The raw bounds are stored
 * as nullable minute counts, and each has a TimeSpan view that is built through GetTimeValue on
 * every read. Night values, wake values and all counts are int. Day sleep durations are double.
 */
using System;
using BabySleepTracker.Models.Enums;

namespace BabySleepTracker.Models.Dto.Norms;

public sealed record SleepNormDto : DtoBase
{
    public int MonthMin { get; set; }

    public int MonthMax { get; set; }

    public int? NightSleepDurationMinMinutes { get; set; }

    /// <summary>
    /// Computed on each read and never stored; a null minute count reads as TimeSpan.Zero, so a
    /// missing bound and a zero bound look the same through these properties.
    /// </summary>
    public TimeSpan NightSleepDurationMin => GetTimeValue(NightSleepDurationMinMinutes);

    public int? NightSleepDurationMaxMinutes { get; set; }

    public TimeSpan NightSleepDurationMax => GetTimeValue(NightSleepDurationMaxMinutes);

    public int? NightSleepCountMin { get; set; }

    public int? NightSleepCountMax { get; set; }

    /// <summary>
    /// Being double, day sleep bounds keep fractional minutes: 90.5 gives a span of 1 h 30 min 30
    /// s.
    /// </summary>
    public double? DaySleepDurationMinMinutes { get; set; }

    public TimeSpan DaySleepDurationMin => GetTimeValue(DaySleepDurationMinMinutes);

    public double? DaySleepDurationMaxMinutes { get; set; }

    public TimeSpan DaySleepDurationMax => GetTimeValue(DaySleepDurationMaxMinutes);

    public int? DaySleepCountMin { get; set; }

    public int? DaySleepCountMax { get; set; }

    public int? WakeDurationMinMinutes { get; set; }

    public TimeSpan WakeDurationMin => GetTimeValue(WakeDurationMinMinutes);

    public int? WakeDurationMaxMinutes { get; set; }

    public TimeSpan WakeDurationMax => GetTimeValue(WakeDurationMaxMinutes);

    public int? DayWakeDurationMinMinutes { get; set; }

    public TimeSpan DayWakeDurationMin => GetTimeValue(DayWakeDurationMinMinutes);

    public int? DayWakeDurationMaxMinutes { get; set; }

    public TimeSpan DayWakeDurationMax => GetTimeValue(DayWakeDurationMaxMinutes);

    public int? NightWakeDurationMinMinutes { get; set; }

    public TimeSpan NightWakeDurationMin => GetTimeValue(NightWakeDurationMinMinutes);

    public int? NightWakeDurationMaxMinutes { get; set; }

    public TimeSpan NightWakeDurationMax => GetTimeValue(NightWakeDurationMaxMinutes);

    public bool IsEnabled { get; set; }

    public int CurrentAge { get; set; }

    /// <summary>
    /// Overload resolution picks this one for int? bounds, e.g. 45 gives 00:45:00.
    /// </summary>
    private static TimeSpan GetTimeValue(int? value)
    {
        if (!value.HasValue)
            return TimeSpan.Zero;
        return TimeSpan.FromMinutes(value.Value);
    }
    /// <summary>
    /// Same null rule for the double? day sleep bounds.
    /// </summary>
    private static TimeSpan GetTimeValue(double? value)
    {
        if (!value.HasValue)
            return TimeSpan.Zero;
        return TimeSpan.FromMinutes(value.Value);
    }
}
