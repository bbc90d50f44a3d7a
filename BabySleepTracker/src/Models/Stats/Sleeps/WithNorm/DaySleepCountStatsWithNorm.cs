/*
 * Count of day sleeps against the norm; a missing bound counts as 0.
 */
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Models.Common.Stats.Base;
using BabySleepTracker.Models.Dto.Norms;

namespace BabySleepTracker.Models.Common.Stats.Sleeps.WithNorm;

public sealed class DaySleepCountStatsWithNorm : IntStatsWithNormBase
{
    /// <summary>
    /// The age given to the base is the norm's own CurrentAge, so the value's age and its MinValue
    /// and MaxValue bounds all come from this one SleepNormDto. A null norm throws before Text is
    /// set.
    /// </summary>
    public DaySleepCountStatsWithNorm(string statsType, int innerValue, SleepNormDto norm)
        : base(innerValue, norm.CurrentAge, norm) =>
        Text = L10nHelper.SleepStats(statsType);

    public override string Text { get; }

    public override int MinValue => Norm.DaySleepCountMin.GetValueOrDefault();

    public override int MaxValue => Norm.DaySleepCountMax.GetValueOrDefault();
}
