/*
 * Builds the ordered list of cells that an events screen shows for one child and one day: event
 * cells, gap cells between events, a gap from the latest event until now, a time cell and a
 * day-border cell. Sleeps for the day and for the day before are turned into sleep and wake
 * periods by a strategy chosen from the day-calculation setting. Each event and gap is then linked
 * to the period it overlaps most. The day's window depends on the same setting: midnight to
 * midnight, or, in last-night mode, from the start day of the first sleep to noon of the next day
 * or to the end of that night's sleep. Events are walked newest first.
 */
using BabySleepTracker.Areas.Events.List.Models;
using BabySleepTracker.Areas.Events.List.ViewModels.Items;
using BabySleepTracker.Data.Infrastructure.Helpers;
using BabySleepTracker.Data.Infrastructure.Settings;
using BabySleepTracker.Data.Models.Dto.Events;
using BabySleepTracker.Data.Models.Dto.Sleep;
using BabySleepTracker.Data.Repositories.Base;
using BabySleepTracker.Data.Repositories.Events;
using BabySleepTracker.Data.Repositories.Sleeps;
using BabySleepTracker.Infrastructure.Controls;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Strategies;
using BabySleepTracker.Infrastructure.ViewModels.Items.Base;
using BabySleepTracker.Models.Dto.Sleeps;
using BabySleepTracker.Models.Enums;
using BabySleepTracker.Models.Stats.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BabySleepTracker.Infrastructure.Services
{
    public sealed class EventService : IEventService 
    {
        private readonly IEventCategoryRepository _eventCategoryRepository;
        private readonly ISleepRepository _sleepRepository;
        private readonly IEventRepository _eventRepository;

        /// <summary>
        /// Returns the cells newest first. A non-empty allowedCategoryIds keeps only events of
        /// those categories, while an empty or null array keeps all events.
        /// </summary>
        public IReadOnlyCollection<CellItemBase> GetEventsList(DateTime date, int childId, params int[] allowedCategoryIds)
        {
            var possibleEvents = new List<CellItemBase>();

            var dayStart = date.Date;
            var daySleeps = _sleepRepository.GetOrderedSleepsForDate(childId, dayStart, true);
            // In last-night mode the day start moves to the start date of the first sleep returned
            // for the date, which can be the previous calendar day when that sleep began before
            // midnight.
            if (daySleeps.Any() && AppSettings.DayCalculation == DayCalculationEnum.LastNight)
            {
                dayStart = daySleeps.First().StartTime.Date;
            }
            // Yesterday's sleeps are loaded relative to the possibly shifted day start, not to the
            // requested date.
            var yesterdaySleeps = _sleepRepository.GetOrderedSleepsForDate(childId, dayStart.AddDays(-1), true);
            var sleepListStrategy = AppSettings.DayCalculation == DayCalculationEnum.LastNight
                               ? new LastNightSleepListStrategy() as SleepListStrategyBase
                               : new MidnightSleepListStrategy();

            var todaySleepAndWakes = sleepListStrategy.GenerateSleepList(dayStart, daySleeps, yesterdaySleeps);
            // Yesterday's periods are generated with no earlier-day sleeps and with today's first
            // sleep, or null when there is none, as the extra argument.
            var yesterdaySleepAndWakes = sleepListStrategy.GenerateSleepList(dayStart.AddDays(-1), yesterdaySleeps, Array.Empty<SleepDto>(), daySleeps.FirstOrDefault());
            // Both days' periods are merged and sorted by start, so FindParentSleep can match
            // events that fall on either side of the day boundary.
            var sleepAndWakes = todaySleepAndWakes.Concat(yesterdaySleepAndWakes).OrderBy(x => x.Start).ToArray();

            var eventStart = dayStart.Date;
            DateTime eventEnd;
            if (AppSettings.DayCalculation == DayCalculationEnum.LastNight)
            {
                // When viewing today, the window runs to noon of the next day; for example, a day
                // start of 10 March gives an end of 11 March 12:00. For past days,
                // GetDayEndForEvents may cut the window at the end of the night sleep.
                eventEnd = NodaTimeHelper.IsToday(dayStart)
                    ? (dayStart.Date.AddDays(1).Add(TimeSpan.FromHours(12)))
                    : GetDayEndForEvents(dayStart, todaySleepAndWakes);
            }
            else
            {
                // Midnight mode covers exactly one calendar day.
                eventEnd = eventStart.AddDays(1).Date;
            }

            DateTime? lastNightSleepStart = null;
            if (AppSettings.DayCalculation == DayCalculationEnum.LastNight)
            {
                // This is the boundary between last night's events and the day's events. It
                // defaults to the day start plus DayTimeStart and is replaced by the end of
                // yesterday's last sleep, or by the current time when that sleep has no end.
                lastNightSleepStart = eventStart.Add(NightTimeHelper.DayTimeStart);
                if (yesterdaySleeps.LastOrDefault() is { } lastNightSleep)
                {
                    lastNightSleepStart = lastNightSleep.EndTime ?? NodaTimeHelper.Now; 
                }
            }

            var categories = _eventCategoryRepository.All();
            var events = _eventRepository.GetEventsByPeriod(eventStart.Date, eventEnd, childId);

            if (allowedCategoryIds?.Any() == true)
            {
                events = events
                    .Where(x => allowedCategoryIds.Contains(x.CategoryId))
                    .ToArray();
            }

            // Sorting newest first makes index 0 the latest event, which is why the gap from now
            // is added only at i == 0.
            var orderedEvents = events.OrderByDescending(x => x.StartDate).ToArray();
            var previousEventIsInNightPeriod = false;
            var showLastEventsForYesterday = false;

            if (AppSettings.DayCalculation == DayCalculationEnum.LastNight)
            {
                // Events before the boundary are always shown for today, and for past days only
                // when the event setting allows it. In midnight mode the boundary stays null, so
                // no event counts as yesterday's.
                showLastEventsForYesterday = NodaTimeHelper.IsToday(dayStart) || EventSettings.ShowLastEventsForYesterday;
            }

            for (var i = 0; i < orderedEvents.Length; i++)
            {
                var currentEvent = orderedEvents[i];

                var isCreateYesterday = lastNightSleepStart.HasValue && currentEvent.StartDate < lastNightSleepStart;
                if (!showLastEventsForYesterday && isCreateYesterday)
                {
                    // Hidden earlier events are collapsed into one time cell, added only after at
                    // least one event cell exists. It holds the time of day of the first hidden
                    // event met, which is the newest hidden one.
                    if (possibleEvents.OfType<EventCellItem>().Any() && !possibleEvents.OfType<EventTimeCellItem>().Any())
                    {
                        possibleEvents.Add(new EventTimeCellItem(currentEvent.LastDate.TimeOfDay));
                    }

                    continue;
                }

                // If the latest event is itself hidden by the check above, no leading gap is added
                // at all.
                if (i == 0)
                {
                    var gapNow = CreateEventGapFromNow(date, currentEvent, todaySleepAndWakes);
                    if (gapNow != null)
                    {
                        possibleEvents.Add(gapNow);
                    }
                }

                // The first shown event before the boundary inserts the single day-border cell and
                // marks every later gap cell as past.
                if (isCreateYesterday && possibleEvents.OfType<DayBorderCellItem>().Any() == false)
                {
                    previousEventIsInNightPeriod = true;

                    possibleEvents.Add(new DayBorderCellItem(dayStart));
                }

                var (parentSleepOrWake, parentType) = FindParentSleep(currentEvent.StartDate, currentEvent.EndDate, sleepAndWakes);

                // Events before the boundary are presented under the previous day.
                var current = isCreateYesterday ?  new EventCellItem(currentEvent, parentType, parentSleepOrWake, dayStart.AddDays(-1)) : new EventCellItem(currentEvent, parentType, parentSleepOrWake, dayStart);
                FillCategoryProperties(categories, currentEvent, current);
                current.TimeState = GetTimeState(isCreateYesterday);

                possibleEvents.Add(current);

                // A gap cell follows every event except the oldest one and sits between that event
                // and the next older one.
                var nextEvent = orderedEvents.ElementAtOrDefault(i + 1);
                if (nextEvent != null)
                {
                    var space = GetSpaceItem(nextEvent, currentEvent.StartDate, sleepAndWakes);
                    space.TimeState = GetTimeState(previousEventIsInNightPeriod);
                    possibleEvents.Add(space);
                }
            }

            return possibleEvents;
        }

        public EventService(IEventCategoryRepository eventCategoryRepository, ISleepRepository sleepRepository, IEventRepository eventRepository)
        {
            _eventCategoryRepository = eventCategoryRepository;
            _sleepRepository = sleepRepository;
            _eventRepository = eventRepository;
        }

        /// <summary>
        /// When the event's category id is not among the categories, the cell keeps its default
        /// category id, colour and text.
        /// </summary>
        private static void FillCategoryProperties(IEnumerable<EventCategoryDto> categories, EventDto currentEvent, EventCellItem vm)
        {
            var category = categories.FirstOrDefault(x => x.DbId == currentEvent.CategoryId);

            if (category != null)
            {
                vm.EventCategoryId = category.DbId;
                vm.EventColor = new LightDarkModel(category.ColorLight, category.ColorDark);
                vm.EventCategoryText = category.Text;
            }
        }

        private static TimeStateEnum GetTimeState(bool previousEventIsInNightPeriod)
        {
            return previousEventIsInNightPeriod ? TimeStateEnum.Past : TimeStateEnum.Present;
        }

        /// <summary>
        /// The default end is noon of the next day. If the last period presented on this date is a
        /// night sleep ending on that next day, the end becomes that sleep's end; for example, a
        /// night sleep for 10 March ending 11 March 06:30 gives 06:30. A wake period fails the cast
        /// and leaves the end at noon.
        /// </summary>
        private static DateTime GetDayEndForEvents(DateTime date, IReadOnlyCollection<ISleepOrWakeDto> sleepAndWakes)
        {
            var eventDayEnd = date.Date.AddDays(1).Add(TimeSpan.FromHours(12));
            var lastSleepToday = sleepAndWakes.LastOrDefault(x => x.PresentationDate == date.Date) as SleepPresentationDto;

            if (lastSleepToday != null && lastSleepToday.IsNight)
            {
                var date1 = lastSleepToday.End.Date;
                if (date1 == eventDayEnd.Date)
                {
                    eventDayEnd = lastSleepToday.End;
                }
            }

            return eventDayEnd;
        }

        /// <summary>
        /// The duration runs from the older event's end, or its start when it has no end, to the
        /// newer event's start. The parent is looked up over the same two times, with the newer
        /// start passed first.
        /// </summary>
        private static EventGapCellItem GetSpaceItem(EventDto nextEvent, DateTime currentEventStartDate, IReadOnlyCollection<ISleepOrWakeDto> simpleSleepOrWakes)
        {
            var space1 = nextEvent.EndDate ?? nextEvent.StartDate;
            var spaceDuration = TimeSpanHelper.GetDuration(space1, currentEventStartDate);
            var parent = FindParentSleep(currentEventStartDate, space1, simpleSleepOrWakes);

            return new EventGapCellItem(spaceDuration, parent.Item1, parent.Item2);
        }

        /// <summary>
        /// Инициализация ячейки для события, записанного во временной
        /// отрезок от крайнего события в списке до текущего времени.
        /// </summary>
        private static EventGapCellItem CreateEventGapFromNow(DateTime date, EventDto currentEvent, IReadOnlyCollection<ISleepOrWakeDto> simpleSleepOrWakes)
        {
            EventGapCellItem result = null;
            
            // Past dates return null, so only today's list can start with a gap.
            if (NodaTimeHelper.IsToday(date))
            {
                var duration = TimeSpanHelper.GetDuration(currentEvent.EndDate ?? currentEvent.StartDate, NodaTimeHelper.Now);
                
                // Gaps of 24 hours or more are dropped; for example, a last event that ended 30
                // hours ago yields null.
                if (duration.TotalHours < 24)
                {
                    // The parent is the period around the event itself, not around the gap.
                    var parent = FindParentSleep(currentEvent.StartDate, currentEvent.EndDate, simpleSleepOrWakes);
                    result = new EventGapCellItem(duration, parent.Item1, parent.Item2);
                }
            }

            return result;
        }

        /// <summary>
        /// An event without an end takes the first period containing its start. An event with an
        /// end takes the period with the largest overlap. When nothing matches, the parent is null
        /// and the type is still computed from the start's time of day.
        /// </summary>
        public static (ISleepOrWakeDto Parent, EventParentTypeEnum Type) FindParentSleep(DateTime start, DateTime? end, IReadOnlyCollection<ISleepOrWakeDto> sleepAndWakeList)
        {
            ISleepOrWakeDto parentSleepOrWake = null;
            
            if (sleepAndWakeList.Any())
            {
                if (end.HasValue == false)
                {
                    parentSleepOrWake = sleepAndWakeList.FirstOrDefault(x => DateHelper.IsIntersected(x.Start, x.End, start));
                }
                else
                {
                    var endValue = end.Value; 
                    var entries = sleepAndWakeList.Where(x => DateHelper.IsIntersected(x.Start, x.End, start, endValue)).ToArray();
                    if (entries.Length == 1)
                    {
                        parentSleepOrWake = entries[0];
                    }
                    else if(entries.Length > 1)
                    {
                        // Taking the maximum and then scanning for the first equal value resolves
                        // ties in favour of the entry that comes first in list order.
                        var max = entries.Max(x => DateHelper.GetIntersection(x.Start, x.End, start, endValue));
                        foreach (var entry in entries)
                        {
                            var intersection = DateHelper.GetIntersection(entry.Start, entry.End, start, endValue);
                            if (intersection == max)
                            {
                                parentSleepOrWake = entry;
                                break;
                            }
                        }
                    }
                }
            }

            var parentType = SimpleSleepOrWakeHelper.GetSleepOrWakeType(parentSleepOrWake, start.TimeOfDay);
            return (Parent : parentSleepOrWake, Type : parentType);
        }
    }
}
