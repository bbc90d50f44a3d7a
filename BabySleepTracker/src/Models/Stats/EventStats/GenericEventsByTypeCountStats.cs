/*
 * Wraps an undated integer event count. Its label is computed once at construction by
 * LocalizationHelper, from the period's numeric value and the given category text.
 */
using BabySleepTracker.Data.Models.Db.StatsSettings;
using BabySleepTracker.Exceptions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Models.Dto.Events;
using BabySleepTracker.Models.Stats.Base;

namespace BabySleepTracker.Models.Stats.EventStats;

public sealed class GenericEventsByTypeCountStats(
    int innerValue,
    EventsStatsPeriodEnum period,
    string categoryText)
    : IntSleepStatsBase(innerValue)
{
    /// <inheritdoc />
    public override string Text { get; } = LocalizationHelper
        .GetEventStatsLocalization((int)period, categoryText);
}
