/*
 * Night sleep duration against the norm.
 */
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Models.Common.Stats.Base;
using BabySleepTracker.Models.Dto.Norms;

namespace BabySleepTracker.Models.Common.Stats.Sleeps.WithNorm;

public sealed class NightSleepStatsWithNorm : TimeSpanStatsWithNormBase
{
    /// <summary>
    /// norm must be non-null, since its CurrentAge is read in the base constructor call; the label
    /// is fixed here from statsType.
    /// </summary>
    public NightSleepStatsWithNorm(string statsType, TimeSpan innerValue, SleepNormDto norm)
        : base(innerValue, norm, norm.CurrentAge) =>
        Text = L10nHelper.SleepStats(statsType);

    public override string Text { get; }

    /// <summary>
    /// Bounds are re-read from Norm on every access.
    /// </summary>
    public override TimeSpan MinValue => Norm.NightSleepDurationMin;

    public override TimeSpan MaxValue => Norm.NightSleepDurationMax;
}
