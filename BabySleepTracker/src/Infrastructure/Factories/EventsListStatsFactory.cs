/*
 * Builds the statistics shown beside an events list. Each ordered setting is matched to its event
 * category, turned into one count or duration figure by GetStatsItem, and kept only when that
 * figure's value reports itself active. The count methods tally the category's events whose
 * TimeState is Present, optionally limited to day parent types (Day, DayWake) or night parent
 * types (Night, NightWake). The duration methods apply the same filters, skip events with no end
 * date and add up positive spans. Every member is static and keeps no state, so results depend
 * only on the arguments.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BabySleepTracker.Areas.Events.List.Models;
using BabySleepTracker.Data.Infrastructure.Extensions;
using BabySleepTracker.Data.Infrastructure.Helpers;
using BabySleepTracker.Data.Models.Db.StatsSettings;
using BabySleepTracker.Data.Models.Dto.Events;
using BabySleepTracker.Data.Models.Dto.StatsSettings;
using BabySleepTracker.Models.Enums;
using BabySleepTracker.Models.Stats;
using BabySleepTracker.Models.Stats.Base;
using BabySleepTracker.Models.Stats.EventStats;

namespace BabySleepTracker.Infrastructure.Factories
{
    public static class EventsListStatsFactory
    {
        /// <summary>
        /// Settings drive the output, giving at most one stats item per setting. The full event
        /// list goes to every helper, and each helper filters it by category itself, so the events
        /// are scanned once per setting.
        /// </summary>
        public static IReadOnlyCollection<IStats> GetEventsListStatistics(IReadOnlyCollection<IEvent> events,
                                                                          IReadOnlyCollection<EventListSettingsDto>
                                                                              settings,
                                                                          IReadOnlyCollection<EventCategoryDto>
                                                                              eventCategoryDbs)
        {
            // settings.Count is an upper bound on the result size, because settings can be dropped
            // below but never added.
            List<IStats> result = new List<IStats>(settings.Count);

            // OrderBy is stable, so settings that share an Order value keep their incoming order
            // in the result.
            foreach (EventListSettingsDto setting in settings.OrderBy(x => x.Order))
            {
                // This is a linear search per setting. If two categories share a DbId, the first
                // one in the collection wins.
                EventCategoryDto eventCategory =
                    eventCategoryDbs.FirstOrDefault(x => x.DbId == setting.EventCategoryId);

                // A setting whose category is not in eventCategoryDbs is dropped without error, so
                // the result can be shorter than settings.
                if (eventCategory == null)
                {
                    continue;
                }

                // Type is cast to the enum without a range check, so a number with no arm in
                // GetStatsItem throws there instead of being skipped.
                IStats statsItem = GetStatsItem((EventsStatsPeriodEnum)setting.Type, eventCategory, events);
                // The property pattern fails for a null item, a null StatsValue or IsActive false,
                // so all three cases are left out in one test.
                if (statsItem is { StatsValue.IsActive: true })
                {
                    result.Add(statsItem);
                }
            }

            return result;
        }

        public static GenericEventsByTypeCountStats GetTotalEventsByTypeCount(IEnumerable<IEvent> events,
                                                                              EventsStatsPeriodEnum
                                                                                  eventsStatsPeriodEnum,
                                                                              EventCategoryDto eventCategory)
        {
            // Events are matched to the category by DbId, and only Present events count. Only the
            // category's Text is passed on as the label, while the duration stats receive the
            // whole category.
            return new GenericEventsByTypeCountStats(events.Count(x => x.EventCategoryId == eventCategory.DbId &&
                                                                       x.TimeState == TimeStateEnum.Present),
                                                     eventsStatsPeriodEnum,
                                                     eventCategory.Text);
        }

        public static GenericEventsByTypeCountStats GetDayEventsCount(IEnumerable<IEvent> events,
                                                                      EventsStatsPeriodEnum eventsStatsPeriodEnum,
                                                                      EventCategoryDto eventCategory)
        {
            // The is-pattern binds tighter than &&, so the "or" applies only to ParentType: the
            // event must be Day or DayWake and also match the category and be Present.
            return new GenericEventsByTypeCountStats(events.Count(x => x.ParentType is EventParentTypeEnum.Day or EventParentTypeEnum.DayWake &&
                                                                       x.EventCategoryId ==
                                                                       eventCategory.DbId &&
                                                                       x.TimeState == TimeStateEnum.Present),
                                                     eventsStatsPeriodEnum,
                                                     eventCategory.Text);
        }

        public static GenericEventsByTypeCountStats GetNightEventsCount(IEnumerable<IEvent> events,
                                                                        EventsStatsPeriodEnum eventsStatsPeriodEnum,
                                                                        EventCategoryDto eventCategory)
        {
            return new GenericEventsByTypeCountStats(events.Count(x => x.ParentType is EventParentTypeEnum.Night or EventParentTypeEnum.NightWake &&
                                                                       x.EventCategoryId == eventCategory.DbId &&
                                                                       x.TimeState == TimeStateEnum.Present),
                                                     eventsStatsPeriodEnum,
                                                     eventCategory.Text);
        }

        /// <summary>
        /// For example, Present events of this category lasting 60 and 30 minutes plus one with no
        /// EndDate give 90 minutes in total.
        /// </summary>
        public static GenericEventsByTypeDurationStats GetTotalEventsByTypeDuration(IEnumerable<IEvent> events,
                                                                                    EventsStatsPeriodEnum
                                                                                        eventsStatsPeriodEnum,
                                                                                    EventCategoryDto eventCategory)
        {
            TimeSpan timeSpan = TimeSpan.Zero;

            foreach (IEvent eventItem in events.Where(x => x.EventCategoryId == eventCategory.DbId &&
                                                           x.TimeState == TimeStateEnum.Present))
            {
                // Events without an end date add nothing, rather than a span measured up to some
                // other time.
                if (!eventItem.EndDate.HasValue)
                {
                    continue;
                }

                var duration = TimeSpanHelper.GetDuration(eventItem.StartDate, eventItem.EndDate);

                // Spans the extension does not report as above zero are ignored, so an entry whose
                // end falls before its start cannot lower the total.
                if (duration.IsGreatThanZero())
                {
                    timeSpan += duration;
                }
            }

            return new GenericEventsByTypeDurationStats(timeSpan, eventsStatsPeriodEnum, eventCategory);
        }

        /// <summary>
        /// This is the same sum as the total duration, restricted to Day and DayWake parent types
        /// by the same pattern precedence as the day count.
        /// </summary>
        public static GenericEventsByTypeDurationStats GetDayEventsByTypeDuration(IEnumerable<IEvent> events,
                                                                                  EventsStatsPeriodEnum
                                                                                      eventsStatsPeriodEnum,
                                                                                  EventCategoryDto eventCategory)
        {
            TimeSpan timeSpan = TimeSpan.Zero;

            foreach (IEvent eventItem in events.Where(x => x.EventCategoryId == eventCategory.DbId &&
                                                           x.ParentType is EventParentTypeEnum.Day or EventParentTypeEnum.DayWake &&
                                                           x.TimeState == TimeStateEnum.Present))
            {
                if (!eventItem.EndDate.HasValue)
                {
                    continue;
                }

                var duration = TimeSpanHelper.GetDuration(eventItem.StartDate, eventItem.EndDate);

                if (duration.IsGreatThanZero())
                {
                    timeSpan += duration;
                }
            }

            return new GenericEventsByTypeDurationStats(timeSpan, eventsStatsPeriodEnum, eventCategory);
        }

        /// <summary>
        /// This is the same sum as the total duration, restricted to Night and NightWake parent
        /// types.
        /// </summary>
        public static GenericEventsByTypeDurationStats GetNightEventsByTypeDuration(IEnumerable<IEvent> events,
                                                                                    EventsStatsPeriodEnum
                                                                                        eventsStatsPeriodEnum,
                                                                                    EventCategoryDto eventCategory)
        {
            TimeSpan timeSpan = TimeSpan.Zero;

            foreach (IEvent eventItem in events.Where(x => x.EventCategoryId == eventCategory.DbId &&
                                                           x.ParentType is EventParentTypeEnum.Night or EventParentTypeEnum.NightWake &&
                                                           x.TimeState == TimeStateEnum.Present))
            {
                if (!eventItem.EndDate.HasValue)
                {
                    continue;
                }

                var duration = TimeSpanHelper.GetDuration(eventItem.StartDate, eventItem.EndDate);

                if (duration.IsGreatThanZero())
                {
                    timeSpan += duration;
                }
            }

            return new GenericEventsByTypeDurationStats(timeSpan, eventsStatsPeriodEnum, eventCategory);
        }

        public static IStats GetStatsItem(EventsStatsPeriodEnum type,
                                          EventCategoryDto eventCategory,
                                          IEnumerable<IEvent> events)
        {
            // Each enum value maps to exactly one helper, and the type itself is passed through so
            // the stats object records which figure it holds. The switch has no default arm, so an
            // unmapped value throws SwitchExpressionException.
            return type switch
                   {
                       EventsStatsPeriodEnum.CountTotal => GetTotalEventsByTypeCount(events, type, eventCategory),
                       EventsStatsPeriodEnum.CountNight => GetNightEventsCount(events, type, eventCategory),
                       EventsStatsPeriodEnum.CountDay => GetDayEventsCount(events, type, eventCategory),
                       EventsStatsPeriodEnum.DurationTotal => GetTotalEventsByTypeDuration(events, type,
                           eventCategory),
                       EventsStatsPeriodEnum.DurationNight => GetNightEventsByTypeDuration(events, type,
                           eventCategory),
                       EventsStatsPeriodEnum.DurationDay => GetDayEventsByTypeDuration(events, type,
                           eventCategory)
                   };
        }
    }
}
