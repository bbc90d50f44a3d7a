/*
 * A count of sleeps with no norm, labelled by its stats key (e.g. "ss_day_sleep_count").
 */
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Models.Common.Stats.Base;

namespace BabySleepTracker.Models.Common.Stats.Sleeps;

public sealed class SleepCountStats : IntSleepStatsBase
{
    public SleepCountStats(string statsType, int innerValue)
        : base(innerValue) =>
        Text = L10nHelper.SleepStats(statsType);

    public override string Text { get; }
}
