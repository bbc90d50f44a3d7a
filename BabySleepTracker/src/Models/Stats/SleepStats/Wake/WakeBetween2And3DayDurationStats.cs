/*
 * Wraps a TimeSpan labelled with the WakeBetween2And3Day short-stats entry. Lacking a norm, its
 * status is None and the value is formatted as a duration.
 */
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Models.Dto.Sleeps;
using BabySleepTracker.Models.Stats.Base;
using static BabySleepTracker.Data.Models.Db.StatsSettings.ShortReviewStatsTypeEnum;

namespace BabySleepTracker.Models.Stats.SleepStats.Wake;

public sealed class WakeBetween2And3DayDurationStats : TimeSpanStatsBase
{
    public WakeBetween2And3DayDurationStats(TimeSpan innerValue, DateTime date)
        : base(innerValue, date)
    { }

    /// <summary>
    /// Date keeps default(DateTime) when built through this constructor.
    /// </summary>
    public WakeBetween2And3DayDurationStats(TimeSpan innerValue)
        : base(innerValue)
    { }

    /// <inheritdoc />
    public override string Text => LocalizationHelper.GetShortStatsLocalization(WakeBetween2And3Day);
}
