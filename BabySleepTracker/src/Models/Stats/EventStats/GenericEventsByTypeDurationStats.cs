/*
 * Wraps an undated event duration for one category. The constructor builds the label once from the
 * period's number and category.Text, so a null category throws a NullReferenceException there.
 */
using BabySleepTracker.Data.Models.Db.StatsSettings;
using BabySleepTracker.Exceptions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Models.Dto.Events;
using BabySleepTracker.Models.Stats.Base;

namespace BabySleepTracker.Models.Stats.EventStats;

public sealed class GenericEventsByTypeDurationStats
    : TimeSpanStatsBase
{
    /// <inheritdoc />
    public override string Text { get; }

    public GenericEventsByTypeDurationStats(
        TimeSpan innerValue,
        EventsStatsPeriodEnum period,
        EventCategoryDto category)
        : base(innerValue) =>
        Text = LocalizationHelper
            .GetEventStatsLocalization((int)period, category.Text);
}
