/*
 * A time of day (e.g. the start of the first day sleep), labelled by its stats key.
 */
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Models.Common.Stats.Base;

namespace BabySleepTracker.Models.Common.Stats.Sleeps;

public sealed class SleepTimeStats : TimeSpanStatsBase
{
    public SleepTimeStats(string statsType, TimeSpan innerValue)
        : base(innerValue) =>
        Text = L10nHelper.SleepStats(statsType);

    public override string Text { get; }

    public override StatsCalculationTypeEnum CalculationType => StatsCalculationTypeEnum.Time;
}
