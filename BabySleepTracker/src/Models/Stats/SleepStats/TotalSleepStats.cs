/*
 * Wraps a TimeSpan, dated or undated, labelled with the TotalSleepDuration localized resource.
 * Without a norm, its status is None and it formats as a duration.
 */
using BabySleepTracker.Models.Dto.Sleeps;
using BabySleepTracker.Models.Stats.Base;
using BabySleepTracker.Resources;
using static System.TimeSpan;

namespace BabySleepTracker.Models.Stats.SleepStats;

public sealed class TotalSleepStats : TimeSpanStatsBase
{
    /// <inheritdoc />
    public TotalSleepStats(TimeSpan innerValue, DateTime date)
        : base(innerValue, date)
    { }

    /// <inheritdoc />
    public TotalSleepStats(TimeSpan innerValue)
        : base(innerValue)
    { }

    /// <inheritdoc />
    public override string Text => LocalizedResources.TotalSleepDuration;
}
