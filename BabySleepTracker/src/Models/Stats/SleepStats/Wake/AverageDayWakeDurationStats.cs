/*
 * Wraps a TimeSpan labelled with the AverageDayWakeDuration short-stats entry. It has no norm, so
 * its status is None and it formats as a duration.
 */
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Models.Dto.Sleeps;
using BabySleepTracker.Models.Stats.Base;
using static BabySleepTracker.Data.Models.Db.StatsSettings.ShortReviewStatsTypeEnum;

namespace BabySleepTracker.Models.Stats.SleepStats.Wake;

public sealed class AverageDayWakeDurationStats : TimeSpanStatsBase
{
    public AverageDayWakeDurationStats(TimeSpan innerValue, DateTime date)
        : base(innerValue, date)
    { }

    /// <summary>
    /// Leaves Date at default(DateTime).
    /// </summary>
    public AverageDayWakeDurationStats(TimeSpan innerValue)
        : base(innerValue)
    { }

    /// <inheritdoc />
    public override string Text => LocalizationHelper.GetShortStatsLocalization(AverageDayWakeDuration);
}
