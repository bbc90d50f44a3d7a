/*
 * Wraps a TimeSpan labelled with the NightWakeDuration short-stats entry. It has no norm, so it
 * shows as a plain duration.
 */
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Models.Dto.Sleeps;
using BabySleepTracker.Models.Stats.Base;
using static BabySleepTracker.Data.Models.Db.StatsSettings.ShortReviewStatsTypeEnum;

namespace BabySleepTracker.Models.Stats.SleepStats.Wake;

public sealed class NightWakeStats : TimeSpanStatsBase
{
    public NightWakeStats(TimeSpan innerValue, DateTime date)
        : base(innerValue, date)
    { }

    /// <summary>
    /// Date stays default(DateTime) here.
    /// </summary>
    public NightWakeStats(TimeSpan innerValue)
        : base(innerValue)
    { }

    /// <inheritdoc />
    public override string Text => LocalizationHelper.GetShortStatsLocalization(NightWakeDuration);
}
