/*
 * Wraps a TimeSpan labelled with the TotalWakeDuration short-stats entry. Without a norm, its
 * status stays None and it formats as a duration.
 */
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Models.Dto.Sleeps;
using BabySleepTracker.Models.Stats.Base;
using static BabySleepTracker.Data.Models.Db.StatsSettings.ShortReviewStatsTypeEnum;

namespace BabySleepTracker.Models.Stats.SleepStats.Wake;

public sealed class TotalWakeDurationStats : TimeSpanStatsBase
{
    public TotalWakeDurationStats(TimeSpan innerValue, DateTime date)
        : base(innerValue, date)
    { }

    /// <summary>
    /// Undated; Date keeps default(DateTime).
    /// </summary>
    public TotalWakeDurationStats(TimeSpan innerValue)
        : base(innerValue)
    { }

    /// <inheritdoc />
    public override string Text => LocalizationHelper.GetShortStatsLocalization(TotalWakeDuration);
}
