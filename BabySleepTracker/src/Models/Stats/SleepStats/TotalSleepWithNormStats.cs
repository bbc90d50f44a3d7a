/*
 * Rates total sleep against a range summed from the norm's day and night sleep bounds. It carries
 * the TotalSleep short-stats label. One constructor takes age before norm and the other norm
 * before age, and both reach the base in norm-then-age order.
 */
using BabySleepTracker.Data.Models.Dto.Norms;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Models.Dto.Sleeps;
using BabySleepTracker.Models.Stats.Base;
using static BabySleepTracker.Data.Models.Db.StatsSettings.ShortReviewStatsTypeEnum;

namespace BabySleepTracker.Models.Stats.SleepStats;

/// <summary>
/// Day 2h to 3h plus night 10h to 11h gives a 12h to 14h range: 11h is Less, 13h is Equal and 15h
/// is Great.
/// </summary>
public sealed class TotalSleepWithNormStats : TimeSpanStatsWithNormBase
{
    /// <inheritdoc />
    public TotalSleepWithNormStats(
        TimeSpan innerValue,
        int currentAge,
        SleepNormDto currentNorm,
        DateTime date)
        : base(innerValue, currentNorm, currentAge, date)
    { }

    /// <inheritdoc />
    public TotalSleepWithNormStats(
        TimeSpan innerValue,
        SleepNormDto currentNorm,
        int currentAge)
        : base(innerValue, currentNorm, currentAge)
    { }

    /// <inheritdoc />
    public override string Text => LocalizationHelper.GetShortStatsLocalization(TotalSleep);

    /// <inheritdoc />
    public override TimeSpan MinValue => Norm.DaySleepDurationMin + Norm.NightSleepDurationMin;

    /// <inheritdoc />
    public override TimeSpan MaxValue => Norm.DaySleepDurationMax + Norm.NightSleepDurationMax;
}
