/*
 * Rates total wake time against the norm's WakeDurationMin and WakeDurationMax, with the
 * TotalWakeDuration label. The dated constructor takes age before norm, the undated one norm
 * before age.
 */
using BabySleepTracker.Data.Models.Dto.Norms;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Models.Dto.Sleeps;
using BabySleepTracker.Models.Stats.Base;
using static BabySleepTracker.Data.Models.Db.StatsSettings.ShortReviewStatsTypeEnum;

namespace BabySleepTracker.Models.Stats.SleepStats.Wake;

/// <summary>
/// With a 4h to 6h norm: 3h gives Less, 5h gives Equal and 7h gives Great.
/// </summary>
public sealed class TotalWakeDurationWithNormStats : TimeSpanStatsWithNormBase
{
    /// <inheritdoc />
    public TotalWakeDurationWithNormStats(
        TimeSpan innerValue, int currentAge, SleepNormDto norm, DateTime date)
        : base(innerValue, norm, currentAge, date)
    { }

    /// <inheritdoc />
    public TotalWakeDurationWithNormStats(TimeSpan innerValue, SleepNormDto norm, int currentAge)
        : base(innerValue, norm, currentAge)
    { }

    /// <inheritdoc />
    public override string Text => LocalizationHelper.GetShortStatsLocalization(TotalWakeDuration);

    /// <inheritdoc />
    public override TimeSpan MinValue => Norm.WakeDurationMin;

    /// <inheritdoc />
    public override TimeSpan MaxValue => Norm.WakeDurationMax;
}
