/*
 * A sleep or wake duration with no norm, labelled by its stats key (e.g. "ss_sleep_duration").
 */
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Models.Common.Stats.Base;

namespace BabySleepTracker.Models.Common.Stats.Sleeps;

public sealed class SleepDurationStats : TimeSpanStatsBase
{
    public SleepDurationStats(string statsType, TimeSpan innerValue)
        : base(innerValue) =>
        Text = L10nHelper.SleepStats(statsType);

    public override string Text { get; }
}
