/*
 * Wraps a TimeSpan, dated or undated, labelled with the NightSleep localized resource. It has no
 * norm, so its status stays None and it formats as a duration.
 */
using BabySleepTracker.Models.Dto.Sleeps;
using BabySleepTracker.Models.Stats.Base;
using BabySleepTracker.Resources;
using static System.TimeSpan;

namespace BabySleepTracker.Models.Stats.SleepStats;

public sealed class NightSleepStats : TimeSpanStatsBase
{
    /// <inheritdoc />
    public NightSleepStats(TimeSpan innerValue, DateTime date)
        : base(innerValue, date)
    { }

    /// <inheritdoc />
    public NightSleepStats(TimeSpan innerValue)
        : base(innerValue)
    { }

    /// <inheritdoc />
    public override string Text => LocalizedResources.NightSleep;
}
