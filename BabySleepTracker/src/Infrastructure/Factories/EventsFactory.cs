/*
 * Builds the six default statistics settings for one event category: total, day and night counts,
 * then total, day and night durations. Orders run from maxOrder * 6 + 1 to maxOrder * 6 + 6, so
 * each category fills its own block of six consecutive slots; with maxOrder 2 the orders are 13 to
 * 18. The Type strings are the ones EventsStatsHelper.GetStatsItem switches on.
 */
using System;
using System.Collections.Generic;
using BabySleepTracker.Models.Dto.StatsSettings;

namespace BabySleepTracker.Infrastructure.Factories;

public static class EventsFactory
{
    public static IReadOnlyCollection<EventStatsDto> CreateSettingsForCategory(string categorySyncId, int maxOrder)
    {
        var result = new List<EventStatsDto>(6)
        {
            new EventStatsDto
            {
                Type = "es_total_count",
                EventCategoryIdForSync = categorySyncId,
                Order = maxOrder * 6 + 1
            },

            new EventStatsDto
            {
                Type = "es_day_count",
                EventCategoryIdForSync = categorySyncId,
                Order = maxOrder * 6 + 2
            },

            new EventStatsDto
            {
                Type = "es_night_count",
                EventCategoryIdForSync = categorySyncId,
                Order = maxOrder * 6 + 3
            },

            new EventStatsDto
            {
                Type = "es_total_duration",
                EventCategoryIdForSync = categorySyncId,
                Order = maxOrder * 6 + 4
            },

            new EventStatsDto
            {
                Type = "es_day_duration",
                EventCategoryIdForSync = categorySyncId,
                Order = maxOrder * 6 + 5
            },

            new EventStatsDto
            {
                Type = "es_night_duration",
                EventCategoryIdForSync = categorySyncId,
                Order = maxOrder * 6 + 6
            }
        };

        foreach (EventStatsDto stats in result)
        {
            // Each setting gets a fresh GUID string as its own SyncId, separate from the category
            // id the six share.
            stats.SyncId = Guid.NewGuid().ToString();
        }

        return result;
    }
}
