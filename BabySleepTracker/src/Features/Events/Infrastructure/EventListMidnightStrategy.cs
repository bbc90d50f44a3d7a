/*
 * Builds one child's event list for a selected day that runs from midnight to midnight.
 * GetEventsAndGapes loads events from a four-day window and assigns them to yesterday, the
 * selected day and tomorrow. It passes the selected day's events through InsertGapes, then adds an
 * optional opening gap from midnight and a closing gap that ends at the current time or at the
 * next midnight. CreateCells turns that chronological sequence into cells, adds midnight markers
 * where boundary gaps touch the day's edges, orders the event cells and returns them newest-first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BabySleepTracker.Features.Events.EventList.ViewModels.Items;
using BabySleepTracker.Infrastructure.Const;
using BabySleepTracker.Infrastructure.Data.Converters.Events;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.ViewModels.Items.Base;
using BabySleepTracker.Models.Db.Events;
using BabySleepTracker.Models.Dto.Events;
using BabySleepTracker.Models.Enums;
using BabySleepTracker.Models.Extensions;
using SQLite;

namespace BabySleepTracker.Features.Events.Infrastructure
{
    public sealed class EventListMidnightStrategy : EventListStrategy
    {
        public override List<CellItemBase> CreateCells(DateTime selectedDate, string childId, IReadOnlyList<IEventOrGap> eventsAndGapes)
        {
            var cells = new List<CellItemBase>();

            // Only an EventGapDto at the head can produce the day-start marker, and only when it
            // begins exactly at DayStart.
            if (eventsAndGapes.FirstOrDefault() is EventGapDto firstGap)
            {
                if (firstGap.Start.TimeOfDay == OtherConstant.DayStart)
                {
                    cells.Add(new EventTimeCellItem(OtherConstant.DayStart));
                }
            }

            foreach (var eventOrGap in eventsAndGapes)
            {
                if (eventOrGap is EventDto eventDto)
                {
                    var listCellItem = new EventCellItem(eventDto, selectedDate);
                    SetCategory(listCellItem, eventDto.CategoryId);
                    cells.Add(listCellItem);
                }
                else if (eventOrGap is IEventGap gapDto)
                {
                    cells.Add(new EventGapCellItem(gapDto));
                }
            }

            // A closing gap that ends on the next calendar date (the gap to midnight) gets the
            // day-end marker. A gap that ends at the current time stays on today's date, so it
            // gets no marker.
            if (eventsAndGapes.LastOrDefault() is EventGapDto lastGap)
            {
                if (lastGap.EndOrStart().Date == selectedDate.AddDays(1).Date)
                {
                    cells.Add(new EventTimeCellItem(OtherConstant.DayEnd));
                }
            }

            // SetOrder sees the event cells in chronological order, because the list has not yet
            // been reversed.
            SetOrder(cells.OfType<EventCellItem>().ToArray());

            // Reversing puts the newest item first, so the day-end marker leads the list and the
            // day-start marker closes it.
            cells.Reverse();
            return cells;
        }

        public override List<IEventOrGap> GetEventsAndGapes(DateTime selectedDate, string childId, params string[] categories)
        {
            var events = new List<IEventOrGap>();
            // The local window is widened by two days on each side and converted to UTC. This
            // catches events that cross midnight into the neighbouring days before Filter narrows
            // them down.
            DateTime queryStart = TimeZoneHelper.FromLocalToUtc(selectedDate.Date.AddDays(-2));
            DateTime queryEnd = TimeZoneHelper.FromLocalToUtc(selectedDate.Date.AddDays(2));
            TableQuery<SleepFoodDb> q = EventRepository.Table().Where(x => x.ChildIdForSync == childId && queryStart <= x.StartDate && x.StartDate <= queryEnd);
            // A null or empty category list leaves the query unfiltered by category.
            if (categories?.Any() is true)
            {
                q = q.Where(x => Enumerable.Contains(categories, x.CategoryIdForSync));
            }

            var sleepFoods = q
                .Select(x => EventConverter.ToDto(x))
                .OrderBy(x => x.Start)
                .ToList();

            // An overnight event that starts yesterday and ends today passes Filter for both days,
            // so it lands in eventsBefore and in eventsNow.
            var eventsBefore = sleepFoods.FindAll(x => Filter(x, selectedDate.AddDays(-1))).ToArray();
            var eventsNow = sleepFoods.FindAll(x => Filter(x, selectedDate)).ToArray();

            events.TryAdd(GetGapFromYesterday(selectedDate, eventsBefore, eventsNow));
            events.AddRange(InsertGapes(eventsNow, TimeStateEnum.Present));

            // For today, the closing gap runs to the current time. For other days, it runs to
            // midnight, and only when tomorrow has an event.
            if (NodaTimeHelper.IsToday(selectedDate))
            {
                events.TryAdd(GetGapTillNow(eventsNow));
            }
            else
            {
                var eventsNext = sleepFoods.FindAll(x => Filter(x, selectedDate.AddDays(1))).ToArray();
                events.TryAdd(GetGapTillMidnight(selectedDate, eventsNow, eventsNext));
            }

            SetSleepOrWakeRelation(childId, events);
            return events;
        }

        /// <summary>
        /// An event belongs to a day if it starts on that day, or if it started the day before and
        /// ends on that day.
        /// </summary>
        private static bool Filter(IEvent eventDto, DateTime selectedDate)
        {
            var next = false;
            if (eventDto.IsStartIn(selectedDate))
            {
                next = true;
            }
            else if (eventDto.IsStartIn(selectedDate.AddDays(-1)) && eventDto.IsEndIn(selectedDate))
            {
                next = true;
            }

            return next;
        }

        /// <summary>
        /// A gap from the start of the selected day to its first event is produced only when
        /// yesterday has an event, today's first event starts today rather than carrying over, and
        /// the two are less than 20 hours apart. Otherwise the result is null.
        /// </summary>
        private static IEventGap GetGapFromYesterday(DateTime selectedDate, IReadOnlyList<IEvent> orderedBefore, IReadOnlyList<IEvent> orderedNow)
        {
            IEventGap gapFirst = null;
            IEvent last = orderedBefore.LastOrDefault();
            IEvent first = orderedNow.FirstOrDefault();
            if (last != null && first != null)
            {
                if (first.IsStartIn(selectedDate))
                {
                    if (DurationBetween(last, first).TotalHours < 20)
                    {
                        gapFirst = new EventGapDto(TimeZoneHelper.Date(selectedDate), first.Start);
                    }
                }
            }

            return gapFirst;
        }

        /// <summary>
        /// With no events on the selected day, the result is null. Otherwise the gap runs from the
        /// last event's end, or its start when it has no end, to the current time with seconds
        /// trimmed.
        /// </summary>
        private static IEventGap GetGapTillNow(IReadOnlyList<IEvent> orderedNow)
        {
            IEventGap gapLast = null;

            IEvent last = orderedNow.LastOrDefault();
            if (last != null)
            {
                gapLast = new EventGapDto(last.EndOrStart(), DateTimeOffsetExtensions.TrimSeconds(TimeZoneHelper.Now()));
            }

            return gapLast;
        }

        /// <summary>
        /// Both today's last event and tomorrow's first event must exist and be less than 20 hours
        /// apart. The gap then runs from the last event's end (or start) to the following midnight.
        /// </summary>
        private static IEventGap GetGapTillMidnight(DateTime selectedDate, IReadOnlyList<IEvent> orderedNow, IReadOnlyList<IEvent> orderedNext)
        {
            IEventGap gapLast = null;

            IEvent last = orderedNow.LastOrDefault();
            IEvent next = orderedNext.FirstOrDefault();
            if (last != null && next != null)
            {
                if (DurationBetween(last, next).TotalHours < 20)
                {
                    DateTimeOffset midnight = TimeZoneHelper.Date(selectedDate.AddDays(1));
                    gapLast = new EventGapDto(last.EndOrStart(), midnight);
                }
            }

            return gapLast;
        }
    }
}
