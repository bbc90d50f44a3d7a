/*
 * Turns stored statistics settings into computed event statistics. GetEventsListStatistics walks
 * the settings, looks up each one's category and passes the setting's Type to GetStatsItem.
 * GetStatsItem dispatches to one of six calculators: counts or summed durations over all, day-only
 * or night-only events. Every calculator first applies CategoryAndTimeStateCondition, so only
 * events of the given category whose TimeState is Present are considered. Durations add up only
 * closed events whose duration passes IsGreatThanZero, whereas counts include open events too.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Models.Common.Stats.Base;
using BabySleepTracker.Models.Common.Stats.Events;
using BabySleepTracker.Models.Dto.Events;
using BabySleepTracker.Models.Dto.StatsSettings;
using BabySleepTracker.Models.Enums;
using BabySleepTracker.Models.Extensions;

namespace BabySleepTracker.Infrastructure.Factories;

public static class EventsStatsHelper
{
    public static IReadOnlyCollection<IStats> GetEventsListStatistics(
        IReadOnlyCollection<IEvent> events,
        IReadOnlyDictionary<string, EventStatsDto> eventStats,
        IReadOnlyDictionary<string, EventCategoryDto> categories)
    {
        var result = new List<IStats>();

        // Dictionary keys are ignored, and settings with a null, empty or whitespace category id
        // are skipped here, which is what lets the null-forgiving operator below hold. Settings
        // whose category is absent from categories are dropped by the TryGetValue check.
        foreach ((string _, EventStatsDto stats) in eventStats.Where(x => !string.IsNullOrWhiteSpace(x.Value.EventCategoryIdForSync)))
        {
            if (categories.TryGetValue(stats.EventCategoryIdForSync!, out EventCategoryDto category))
            {
                IStats statsItem = GetStatsItem(stats.Type, category, events);

                // The property pattern is false for null, so a Type that GetStatsItem does not
                // know is dropped silently; a non-null item is kept only when its StatsValue
                // reports IsActive.
                if (statsItem is { StatsValue.IsActive: true })
                {
                    result.Add(statsItem);
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Get total events by type count
    /// </summary>
    /// <param name="events">events</param>
    /// <param name="eventCategory">filter</param>
    /// <returns>result</returns>
    public static EventsCountStats GetTotalEventsByTypeCount(IEnumerable<IEvent> events, string statsType, EventCategoryDto eventCategory)
    {
        // Counts do not look at End, so events that are still open are included. The count stats
        // receive only the category's Text, while the duration stats below get the whole category.
        return new EventsCountStats(
            events.Count(x => CategoryAndTimeStateCondition(x, eventCategory.SyncId)),
            statsType,
            eventCategory.Text);
    }

    /// <summary>
    /// Get day events by type count
    /// </summary>
    /// <param name="events">events</param>
    /// <param name="eventCategory">filter</param>
    /// <returns>result</returns>
    public static EventsCountStats GetDayEventsCount(IEnumerable<IEvent> events, string statsType, EventCategoryDto eventCategory)
    {
        // Day means IsNight is false, and the night variant uses the opposite test, so the day
        // count plus the night count equals the total count.
        return new EventsCountStats(
            events.Count(x => x.IsNight == false && CategoryAndTimeStateCondition(x, eventCategory.SyncId)),
            statsType,
            eventCategory.Text);
    }

    /// <summary>
    /// Get night events by type count
    /// </summary>
    /// <param name="events">events</param>
    /// <param name="eventCategory">filter</param>
    /// <returns>result</returns>
    public static EventsCountStats GetNightEventsCount(IEnumerable<IEvent> events, string statsType, EventCategoryDto eventCategory)
    {
        return new EventsCountStats(
            events.Count(x => x.IsNight && CategoryAndTimeStateCondition(x, eventCategory.SyncId)),
            statsType,
            eventCategory.Text);
    }

    /// <summary>
    /// Get total events by type duration
    /// </summary>
    /// <param name="events">events</param>
    /// <param name="eventCategory">filter</param>
    /// <returns>result</returns>
    public static EventsDurationStats GetTotalEventsByTypeDuration(IEnumerable<IEvent> events, string statsType, EventCategoryDto eventCategory)
    {
        var filteredItems = events.Where(x => CategoryAndTimeStateCondition(x, eventCategory.SyncId));

        TimeSpan result = TimeSpan.Zero;

        // Events without End have no finished duration and are skipped. Example: closed events of
        // 40 and 20 minutes plus one open event give 60 minutes.
        foreach (IEvent item in filteredItems.Where(item => item.End is not null))
        {
            TimeSpan duration = item.Duration();

            // Durations that fail IsGreatThanZero are skipped rather than added to the sum.
            if (duration.IsGreatThanZero())
            {
                result = result.Add(duration);
            }
        }

        return new EventsDurationStats(result, statsType, eventCategory);
    }

    /// <summary>
    /// Get day events by type duration
    /// </summary>
    /// <param name="events">events</param>
    /// <param name="eventCategory">filter</param>
    /// <returns>result</returns>
    public static EventsDurationStats GetDayEventsByTypeDuration(IEnumerable<IEvent> events, string statsType, EventCategoryDto eventCategory)
    {
        var filteredItems = events.Where(x => (x.IsNight == false) && CategoryAndTimeStateCondition(x, eventCategory.SyncId));

        TimeSpan result = TimeSpan.Zero;

        foreach (IEvent item in filteredItems.Where(item => item.End is not null)) //get only closed events
        {
            TimeSpan duration = item.Duration();

            if (duration.IsGreatThanZero())
            {
                result = result.Add(duration);
            }
        }

        return new EventsDurationStats(result, statsType, eventCategory);
    }

    /// <summary>
    /// Get night events by type duration
    /// </summary>
    /// <param name="events">events</param>
    /// <param name="eventCategory">filter</param>
    /// <returns>result</returns>
    public static EventsDurationStats GetNightEventsByTypeDuration(IEnumerable<IEvent> events, string statsType, EventCategoryDto eventCategory)
    {
        // Same summing rule as the total and day variants, restricted to events flagged IsNight.
        var filteredItems = events.Where(x => (x.IsNight) && CategoryAndTimeStateCondition(x, eventCategory.SyncId));

        TimeSpan result = TimeSpan.Zero;

        foreach (IEvent item in filteredItems.Where(item => item.End is not null)) //get only closed events
        {
            TimeSpan duration = item.Duration();

            if (duration.IsGreatThanZero())
            {
                result = result.Add(duration);
            }
        }

        return new EventsDurationStats(result, statsType, eventCategory);
    }

    /// <summary>
    /// Maps a settings Type string to its calculator; the set of strings matches the one
    /// EventsFactory creates. The parameter order here is type, category, events, while the
    /// calculators take events first. Any other string returns null, which GetEventsListStatistics
    /// filters out.
    /// </summary>
    public static IStats GetStatsItem(string statsType, EventCategoryDto eventCategory, IEnumerable<IEvent> events)
    {
        switch (statsType)
        {
            case "es_total_count":
                return GetTotalEventsByTypeCount(events, statsType, eventCategory);

            case "es_night_count":
                return GetNightEventsCount(events, statsType, eventCategory);

            case "es_day_count":
                return GetDayEventsCount(events, statsType, eventCategory);

            case "es_total_duration":
                return GetTotalEventsByTypeDuration(events, statsType, eventCategory);

            case "es_night_duration":
                return GetNightEventsByTypeDuration(events, statsType, eventCategory);

            case "es_day_duration":
                return GetDayEventsByTypeDuration(events, statsType, eventCategory);

            default:
                return null;
        }
    }

    /// <summary>
    /// String == compares ordinally, so category ids must match exactly, including case. Events in
    /// any TimeState other than Present are excluded from every statistic.
    /// </summary>
    private static bool CategoryAndTimeStateCondition(IEvent eventItem, string categoryId)
    {
        return eventItem.CategoryId == categoryId && eventItem.TimeState == TimeStateEnum.Present;
    }
}
