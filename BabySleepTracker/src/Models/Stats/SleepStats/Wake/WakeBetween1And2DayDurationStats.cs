/*
 * Wraps a TimeSpan labelled with the WakeBetween1And2Day short-stats entry. With no norm attached,
 * its status stays None and it shows as a duration.
 */
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Models.Dto.Sleeps;
using BabySleepTracker.Models.Stats.Base;
using static BabySleepTracker.Data.Models.Db.StatsSettings.ShortReviewStatsTypeEnum;

namespace BabySleepTracker.Models.Stats.SleepStats.Wake;

public sealed class WakeBetween1And2DayDurationStats : TimeSpanStatsBase
{
    public WakeBetween1And2DayDurationStats(TimeSpan innerValue, DateTime date)
        : base(innerValue, date)
    { }

    /// <summary>
    /// This overload leaves Date at default(DateTime).
    /// </summary>
    public WakeBetween1And2DayDurationStats(TimeSpan innerValue)
        : base(innerValue)
    { }

    /// <inheritdoc />
    public override string Text => LocalizationHelper.GetShortStatsLocalization(WakeBetween1And2Day);
}
