/*
 * Wraps a TimeSpan, dated or undated, labelled through LocalizationHelper with the
 * TotalSleepAndWake short-stats entry. With no norm, its status stays None and it is shown as a
 * duration.
 */
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Models.Dto.Sleeps;
using BabySleepTracker.Models.Stats.Base;
using static BabySleepTracker.Data.Models.Db.StatsSettings.ShortReviewStatsTypeEnum;

namespace BabySleepTracker.Models.Stats.SleepStats;

public sealed class TotalSleepAndWakeStats : TimeSpanStatsBase
{
    /// <inheritdoc />
    public TotalSleepAndWakeStats(TimeSpan innerValue, DateTime date)
        : base(innerValue, date)
    { }

    /// <inheritdoc />
    public TotalSleepAndWakeStats(TimeSpan innerValue)
        : base(innerValue)
    { }

    /// <inheritdoc />
    public override string Text => LocalizationHelper.GetShortStatsLocalization(TotalSleepAndWake);
}
