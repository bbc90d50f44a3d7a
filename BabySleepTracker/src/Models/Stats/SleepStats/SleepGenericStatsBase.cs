/*
 * Base for TimeSpan stats whose label comes from a ShortReviewStatsTypeEnum value given at
 * construction instead of one fixed per class. Text asks LocalizationHelper for that label on each
 * read.
 */
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Models.Dto.Sleeps;
using BabySleepTracker.Models.Stats.Base;
using static BabySleepTracker.Data.Models.Db.StatsSettings.ShortReviewStatsTypeEnum;

namespace BabySleepTracker.Models.Stats.SleepStats;

public abstract class SleepGenericStatsBase
    : TimeSpanStatsBase
{
    /// <summary>
    /// Set by either constructor and never changed; it is the only input to Text.
    /// </summary>
    private readonly Data.Models.Db.StatsSettings.ShortReviewStatsTypeEnum _statsType;

    protected SleepGenericStatsBase(
        Data.Models.Db.StatsSettings.ShortReviewStatsTypeEnum statsType,
        TimeSpan innerValue)
        : base(innerValue)
    {
        _statsType = statsType;
    }

    protected SleepGenericStatsBase(Data.Models.Db.StatsSettings.ShortReviewStatsTypeEnum statsType, TimeSpan innerValue, DateTime date)
        : base(innerValue, date)
    {
        _statsType = statsType;
    }

    /// <inheritdoc />
    public override string Text => LocalizationHelper.GetShortStatsLocalization(_statsType);
}
