/*
 * Wraps a TimeSpan labelled with the DayWakeDuration short-stats entry. It is not rated against
 * any norm, so its status is None.
 */
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Models.Dto.Sleeps;
using BabySleepTracker.Models.Stats.Base;
using static BabySleepTracker.Data.Models.Db.StatsSettings.ShortReviewStatsTypeEnum;

namespace BabySleepTracker.Models.Stats.SleepStats.Wake;

public sealed class DayWakeDurationStats : TimeSpanStatsBase
{
    public DayWakeDurationStats(TimeSpan innerValue, DateTime date)
        : base(innerValue, date)
    { }

    /// <summary>
    /// Undated form; Date stays default(DateTime).
    /// </summary>
    public DayWakeDurationStats(TimeSpan innerValue)
        : base(innerValue)
    { }

    /// <inheritdoc />
    public override string Text => LocalizationHelper.GetShortStatsLocalization(DayWakeDuration);
}
