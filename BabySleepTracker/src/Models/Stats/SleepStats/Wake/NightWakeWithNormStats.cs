/*
 * Rates night wake time against the norm's NightWakeDurationMin and NightWakeDurationMax, using
 * the same label as the unrated night wake stat. The dated constructor takes age first, the
 * undated one norm first.
 */
using BabySleepTracker.Data.Models.Dto.Norms;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Models.Dto.Sleeps;
using BabySleepTracker.Models.Stats.Base;
using static BabySleepTracker.Data.Models.Db.StatsSettings.ShortReviewStatsTypeEnum;

namespace BabySleepTracker.Models.Stats.SleepStats.Wake;

/// <summary>
/// With a 0 to 30 min norm, only the maximum must pass IsGreatThanZero for the norm to be active;
/// then 45 min gives Great.
/// </summary>
public sealed class NightWakeWithNormStats : TimeSpanStatsWithNormBase
{
    /// <inheritdoc />
    public NightWakeWithNormStats(
        TimeSpan innerValue, int currentAge, SleepNormDto norm, DateTime date)
        : base(innerValue, norm, currentAge, date)
    { }

    /// <inheritdoc />
    public NightWakeWithNormStats(TimeSpan innerValue, SleepNormDto norm, int currentAge)
        : base(innerValue, norm, currentAge)
    { }

    /// <inheritdoc />
    public override string Text => LocalizationHelper.GetShortStatsLocalization(NightWakeDuration);

    /// <inheritdoc />
    public override TimeSpan MinValue => Norm.NightWakeDurationMin;

    /// <inheritdoc />
    public override TimeSpan MaxValue => Norm.NightWakeDurationMax;
}
