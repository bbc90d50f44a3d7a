/*
 * Builds the event list for a selected day using a day window taken from the child's sleeps and
 * wakes, then turns that list into display cells. GetEventsAndGapes picks an implementation from
 * the day-calculation preference. Midnight mode hands off to EventListMidnightStrategy. Day-first
 * and night-first each derive a window from the sleeps and wakes of the previous, selected and
 * next days, load events from two days before to two days after, keep those inside the window and
 * put gaps between them. An event just before or after the window can be added as a Past or Future
 * neighbour. CreateCells walks that chronological list, adds day-border cells after the last Past
 * and the last Present item, and reverses the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BabySleepTracker.Features.Events.EventList.ViewModels.Items;
using BabySleepTracker.Features.Sleeps.Infrastructure;
using BabySleepTracker.Infrastructure;
using BabySleepTracker.Infrastructure.Controls;
using BabySleepTracker.Infrastructure.Data.Converters.Events;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Preferences;
using BabySleepTracker.Infrastructure.ViewModels.Items.Base;
using BabySleepTracker.Models.Dto.Events;
using BabySleepTracker.Models.Dto.Sleep;
using BabySleepTracker.Models.Enums;
using BabySleepTracker.Models.Extensions;

namespace BabySleepTracker.Features.Events.Infrastructure
{
    public sealed class EventListSimilarStrategy : EventListStrategy
    {
        #region Methods
        
        public override List<IEventOrGap> GetEventsAndGapes(DateTime selectedDate, string childId, params string[] categories)
        {
            // Any value other than DayFirst or Midnight, including NightFirst itself, takes the
            // night-first path.
            var eventsAndGapes = AppPreferences.DayCalculation switch
            {
                SleepDayCalculationEnum.DayFirst => DayFirstImpl(selectedDate, childId, categories),
                SleepDayCalculationEnum.Midnight => MidnightImpl(selectedDate, childId, categories),
                _ => NightFirstImpl(selectedDate, childId, categories)
            };
            // Runs on whichever list was built, including the one returned by the midnight
            // strategy.
            SetSleepOrWakeRelation(childId, eventsAndGapes);
            return eventsAndGapes;
        }

        public override List<CellItemBase> CreateCells(DateTime selectedDate, string childId, IReadOnlyList<IEventOrGap> eventsAndGapes)
        {
            // Midnight mode builds its cells entirely in the midnight strategy, so none of the
            // day-border logic below applies to it.
            if (AppPreferences.DayCalculation == SleepDayCalculationEnum.Midnight)
            {
                return DependencyContainer.Current
                    .Resolve<EventListMidnightStrategy>()
                    .CreateCells(selectedDate, childId, eventsAndGapes);
            }
            
            var cells = new List<CellItemBase>();
            // Both counters are passed by ref so GetDayBorderCell can tell, across calls, when the
            // last Past item and the last Present item have been reached.
            var pastCounter = 0;
            var presentCounter = 0;
            foreach (var item in eventsAndGapes)
            {
                // Items that are neither EventDto nor EventGapDto add no cell, but they still go
                // to GetDayBorderCell below.
                switch (item)
                {
                    case EventDto e:
                        var eventCell = new EventCellItem(e, selectedDate);
                        SetCategory(eventCell, e.CategoryId);
                        cells.Add(eventCell);
                        break;
                    
                    case EventGapDto g:
                        cells.Add(new EventGapCellItem(g));
                        break;
                }
                
                // GetDayBorderCell returns null for every item except the one that closes the Past
                // or Present group, so a border cell follows that item.
                var dayBorderCell = GetDayBorderCell(selectedDate, item, eventsAndGapes, ref pastCounter, ref presentCounter);
                cells.TryAdd(dayBorderCell);
            }

            // Only Present events are ordered; the Past and Future neighbour events are left out.
            var allMainEvents = cells
                .OfType<EventCellItem>()
                .Where(x => x.InnerItem.IsPresent())
                .ToArray();
            SetOrder(allMainEvents);
            // The list was built oldest first; reversing puts the newest item first. Each border
            // cell still sits between the two groups it separates: Future, border, Present,
            // border, Past.
            cells.Reverse();
            return cells;
        }
        #endregion
        
        #region Private methods
        
        private static List<IEventOrGap> MidnightImpl(DateTime selectedDate, string childId, string[] includedCategories)
        {
            return DependencyContainer.Current
                .Resolve<EventListMidnightStrategy>()
                .GetEventsAndGapes(selectedDate, childId, includedCategories);
        }
        
        /// <summary>
        /// Takes only the last event before the window and the first event inside it. If both exist
        /// and are less than 20 hours apart by DurationBetween, it returns that earlier event, with
        /// its TimeState changed to Past on the instance itself, followed by a Past gap from its
        /// end (or start) to the first current event. Otherwise it returns an empty list.
        /// </summary>
        private static IEnumerable<IEventOrGap> GetLastEventAndGapBefore(IReadOnlyCollection<IEventOrGap> orderedBefore, IReadOnlyCollection<IEventOrGap> orderedNow)
        {
            var gapAndEvents = new List<IEventOrGap>();
            var lastEventBefore = orderedBefore
                .OfType<IEvent>()
                .LastOrDefault();
            
            var firstEventNow = orderedNow
                .OfType<IEvent>()
                .FirstOrDefault();
            
            if (lastEventBefore != null && firstEventNow != null)
            {
                var durationTillNow = DurationBetween(lastEventBefore, firstEventNow).TotalHours;
                // Example: the previous event ends at 21:00 and the first current one starts at
                // 07:00 the next day. That is 10 hours, so both are added; at 20 hours or more
                // nothing is added.
                if (durationTillNow < 20)
                {
                    lastEventBefore.TimeState = TimeStateEnum.Past;
                    gapAndEvents.Add(lastEventBefore);
                    gapAndEvents.Add(
                        new EventGapDto(lastEventBefore.EndOrStart(), firstEventNow.Start)
                        {
                            TimeState = TimeStateEnum.Past
                        });
                }
            }

            return gapAndEvents;
        }

        /// <summary>
        /// Mirrors GetLastEventAndGapBefore for the side after the window. The gap is added before
        /// the event so the list stays chronological, and both are marked Future.
        /// </summary>
        private static IEnumerable<IEventOrGap> GetFirstGapAndEventFromNext(IReadOnlyList<IEvent> orderedNow, IReadOnlyList<IEvent> orderedNext)
        {
            var gapAndEvents = new List<IEventOrGap>();
            var lastEventNow = orderedNow.LastOrDefault();
            var firstEventNext = orderedNext.FirstOrDefault();
            if (lastEventNow != null && firstEventNext != null)
            {
                var durationTillNow = DurationBetween(lastEventNow, firstEventNext).TotalHours;
                if (durationTillNow < 20)
                {
                    gapAndEvents.Add(
                        new EventGapDto(lastEventNow.EndOrStart(), firstEventNext.Start)
                        {
                            TimeState = TimeStateEnum.Future
                        });

                    // This changes the TimeState on the event instance itself.
                    firstEventNext.TimeState = TimeStateEnum.Future;
                    gapAndEvents.Add(firstEventNext);
                }
            }

            return gapAndEvents;
        }

        /// <summary>
        /// Returns a border dated from the previous day to the selected day when the current item
        /// is the last Past one. It returns a border from the selected day to the next day when the
        /// item is the last Present one and at least one Future item exists. In every other case it
        /// returns null.
        /// </summary>
        private static DayBorderCellItem GetDayBorderCell(
            DateTime selectedDate,
            IEventOrGap currentItem,
            IReadOnlyList<IEventOrGap> eventsAndGapes,
            ref int pastCounter,
            ref int presentCounter)
        {
            DayBorderCellItem dayBorderCell = null;
            // Totals are taken over the whole list on each call. The running counters are compared
            // against them: with 2 Past items, the border comes on the second one.
            var count = eventsAndGapes.Count(x => x.IsPast());
            var presentCount = eventsAndGapes.Count(x => x.IsPresent());
            
            if (currentItem.IsPast())
            {
                pastCounter++;
                if (pastCounter == count)
                    dayBorderCell = new DayBorderCellItem(selectedDate, selectedDate.AddDays(-1));
            }
            else if (currentItem.IsPresent())
            {
                presentCounter++;
                if (presentCounter == presentCount)
                {
                    if (eventsAndGapes.Count(x => x.IsFuture()) > 0)
                        dayBorderCell = new DayBorderCellItem(selectedDate.AddDays(1), selectedDate);
                }
            }

            return dayBorderCell;
        }

        /// <summary>
        /// Works out the window from day-first sleep boundaries. Only Present sleeps and wakes are
        /// used from each of the three days.
        /// </summary>
        private static List<IEventOrGap> DayFirstImpl(DateTime selectedDate, string childId, string[] includedCategories)
        {
            var result = new List<IEventOrGap>();
            var sleepEventStrategy = SleepListStrategy.Get(SleepDayCalculationEnum.DayFirst);
            var allSleepsAndWakesBefore = sleepEventStrategy
                .GetSleepsAndWakes(selectedDate.AddDays(-1), childId)
                .Where(x => x.IsPresent())
                .ToArray();
            
            var allSleepsAndWakesNow = sleepEventStrategy
                .GetSleepsAndWakes(selectedDate, childId)
                .Where(x => x.IsPresent())
                .ToArray();

            // The midnight fallback below is taken only when neither the previous nor the selected
            // day has any Present sleep or wake.
            var noSleepsAndWakes = !allSleepsAndWakesNow.Any() && !allSleepsAndWakesBefore.Any();

            var isToday = selectedDate.IsToday();
            if (isToday)
            {
                if (!allSleepsAndWakesNow.Any())
                {
                    var lastOne = allSleepsAndWakesBefore.LastOrDefault();
                    // When today has no sleeps yet and yesterday ends with an unfinished night
                    // sleep, yesterday's list is used as today's, so the window bounds come from
                    // that ongoing sleep.
                    if (lastOne != null && lastOne.IsNight && !lastOne.End.HasValue)
                        allSleepsAndWakesNow = allSleepsAndWakesBefore;
                }
            }
            
            if (noSleepsAndWakes)
                return MidnightImpl(selectedDate, childId, includedCategories);

            var allSleepsAndWakesNext = sleepEventStrategy
                .GetSleepsAndWakes(selectedDate.AddDays(1), childId)
                .Where(x => x.IsPresent())
                .ToArray();

            // The query spans local midnight two days before through two days after, as UTC dates.
            // That is wide enough to find the neighbouring events on either side of the window.
            var eventsStart = TimeZoneHelper
                .FromLocalToUtc(selectedDate.Date.AddDays(-2))
                .Date;
            var eventsEnd = TimeZoneHelper
                .FromLocalToUtc(selectedDate.Date.AddDays(2))
                .Date;
            var eventQuery = EventRepository
                .Table()
                .Where(x => x.ChildIdForSync == childId &&
                            eventsStart <= x.StartDate && x.StartDate <= eventsEnd);
            
            // A null or empty category array means events of every category are loaded.
            if (includedCategories != null && includedCategories.Any())
                eventQuery = eventQuery.Where(x => Enumerable.Contains(includedCategories, x.CategoryIdForSync));

            // The query is materialised before ToDto and the in-memory sort. The ordering by Start
            // is what the later First and Last lookups rely on.
            var eventsDb = eventQuery
                .ToArray()
                .Select(x => x.ToDto())
                .OrderBy(x => x.Start)
                .ToArray();

            var nowStart = GetDateStartForDayFirst(selectedDate, allSleepsAndWakesBefore, allSleepsAndWakesNow);
            
            var nowEnd = GetDateEndForDayFirst(selectedDate, allSleepsAndWakesNow, allSleepsAndWakesNext);
            
            // The window is inclusive at both ends.
            var allEventsNow = eventsDb.Where(x => nowStart <= x.Start && x.Start <= nowEnd).ToArray();

            // Today: if the last event before the window started before local midnight, only that
            // single neighbour is shown. Otherwise every event from midnight up to the window
            // start is shown as Past, with gaps between them.
            if (isToday)
            {
                var midnight = TimeZoneHelper.FromLocal(selectedDate).TrimTime();
                var allEventsBefore = eventsDb.Where(x => x.Start < nowStart).ToArray();
                if (allEventsBefore.Any() && allEventsBefore.Last().Start < midnight)
                    result.AddRange(GetLastEventAndGapBefore(allEventsBefore, allEventsNow));
                else
                {
                    // This reassigns allEventsBefore to only the events from midnight up to the
                    // window start.
                    allEventsBefore = eventsDb.Where(x => midnight <= x.Start && x.Start < nowStart).ToArray();
                    foreach (var item in allEventsBefore)
                        item.TimeState = TimeStateEnum.Past;
                    result.AddRange(InsertGapes(allEventsBefore, TimeStateEnum.Past));
                    
                    var lastEventBefore = allEventsBefore.OfType<IEvent>().LastOrDefault();
                    var firstEventNow = allEventsNow.OfType<IEvent>().FirstOrDefault();
                    if (lastEventBefore != null && firstEventNow != null)
                    {
                        var durationTillNow = DurationBetween(lastEventBefore, firstEventNow).TotalHours;
                        // Uses the same 20-hour limit as the neighbour helpers before adding the
                        // Past gap into the window.
                        if (durationTillNow < 20)
                        {
                            result.Add(
                                new EventGapDto(lastEventBefore.EndOrStart(), firstEventNow.Start)
                                {
                                    TimeState = TimeStateEnum.Past
                                });
                        }
                    }
                }
            }
            else
            {
                // On other days only the nearest preceding event and its gap can be shown.
                var allEventsBefore = eventsDb.Where(x => x.Start < nowStart).ToArray();
                result.AddRange(GetLastEventAndGapBefore(allEventsBefore, allEventsNow));
            }

            result.AddRange(InsertGapes(allEventsNow, TimeStateEnum.Present));
            
            // Today's window ends at the current time, so no following neighbour is looked up; the
            // base GetGapTillNow is tried instead.
            if (isToday)
                result.TryAdd(GetGapTillNow(selectedDate, allEventsNow));
            else
            {
                // Strictly after nowEnd, so an event that starts exactly at nowEnd stays in the
                // current list only.
                var allEventsNext = eventsDb.Where(x => nowEnd < x.Start).ToArray();
                result.AddRange(GetFirstGapAndEventFromNext(allEventsNow, allEventsNext));
            }

            return result;
        }
        
        /// <summary>
        /// Checks in order: the end of the previous day's last night sleep (the previous day's
        /// start if it has not ended); the start of the selected day's first day wake; the start of
        /// its first Present sleep; and finally the start of the selected day. Example: last
        /// night's sleep ended at 06:30, so the window starts at 06:30.
        /// </summary>
        private static DateTimeOffset GetDateStartForDayFirst(
            DateTime selectedDate,
            IEnumerable<ISleepOrWake> orderedBefore,
            IReadOnlyCollection<ISleepOrWake> orderedNow)
        {
            var lastSleepBefore = orderedBefore
                .OfType<ISleep>()
                .LastOrDefault(x => x.IsNight);
            if (lastSleepBefore != null)
                return lastSleepBefore.End ??
                       TimeZoneHelper.FromLocal(
                           selectedDate
                               .AddDays(-1)
                               .DayStart());

            var firstWakeNow = orderedNow
                .OfType<IWake>()
                .FirstOrDefault(x => x.IsDay());
            if (firstWakeNow != null)
                return firstWakeNow.Start;

            var firstSleepNow = orderedNow
                .OfType<ISleep>()
                .FirstOrDefault(x => x.IsPresent());
            if (firstSleepNow != null)
                return firstSleepNow.Start;

            return TimeZoneHelper.FromLocal(selectedDate.DayStart());
        }

        /// <summary>
        /// For today the window ends now. Otherwise it checks in order: the end of the selected
        /// day's last night sleep (the next day's start if it is unfinished); the start of the next
        /// day's first day wake; and finally the start of the next day.
        /// </summary>
        private static DateTimeOffset GetDateEndForDayFirst(
            DateTime selectedDate,
            IEnumerable<ISleepOrWake> orderedNow,
            IEnumerable<ISleepOrWake> orderedNext)
        {
            if (selectedDate.IsToday())
                return TimeZoneHelper.Now();
            
            var lastSleepNow = orderedNow
                .OfType<ISleep>()
                .LastOrDefault(x => x.IsNight);
            if (lastSleepNow != null)
                return lastSleepNow.End ??
                       TimeZoneHelper.FromLocal(
                           selectedDate
                               .AddDays(1)
                               .DayStart());
            
            var lastWakeNow = orderedNext
                .OfType<IWake>()
                .FirstOrDefault(x => x.IsDay());
            if (lastWakeNow != null)
                return lastWakeNow.Start;

            return TimeZoneHelper.FromLocal(selectedDate.AddDays(1).DayStart());
        }
        
        /// <summary>
        /// Unlike day-first, this has no midnight fallback; with no sleeps at all, the window
        /// bounds come from the end-of-day defaults in the helpers.
        /// </summary>
        private static List<IEventOrGap> NightFirstImpl(DateTime selectedDate, string childId, string[] includedCategories)
        {
            var result = new List<IEventOrGap>();
            var sleepEventStrategy = SleepListStrategy.Get(SleepDayCalculationEnum.NightFirst);
            var allSleepsAndWakesBefore = sleepEventStrategy
                .GetSleepsAndWakes(selectedDate.AddDays(-1), childId)
                .Where(x => x.IsPresent())
                .ToArray();
            
            var allSleepsAndWakesNow = sleepEventStrategy
                .GetSleepsAndWakes(selectedDate, childId)
                .Where(x => x.IsPresent())
                .ToArray();
            
            var allSleepsAndWakesNext = sleepEventStrategy
                .GetSleepsAndWakes(selectedDate.AddDays(1), childId)
                .Where(x => x.IsPresent())
                .ToArray();
            
            var eventsStart = TimeZoneHelper
                .FromLocalToUtc(selectedDate.Date.AddDays(-2))
                .Date;
            var eventsEnd = TimeZoneHelper
                .FromLocalToUtc(selectedDate.Date.AddDays(2))
                .Date;
            var eventQuery = EventRepository
                .Table()
                .Where(x => x.ChildIdForSync == childId &&
                            eventsStart <= x.StartDate && x.StartDate <= eventsEnd);
            
            if (includedCategories != null && includedCategories.Any())
                eventQuery = eventQuery.Where(x => Enumerable.Contains(includedCategories, x.CategoryIdForSync));

            var eventsDb = eventQuery
                .ToArray()
                .Select(x => x.ToDto())
                .OrderBy(x => x.Start)
                .ToArray();

            // Arguments are passed as now then before, matching this helper's parameter order.
            var nowStart = GetDateStartForNightFirst(selectedDate, allSleepsAndWakesNow, allSleepsAndWakesBefore);
            
            var nowEnd = GetDateEndForNightFirst(selectedDate, allSleepsAndWakesNow, allSleepsAndWakesNext);
            
            var allEventsNow = eventsDb
                .Where(x => nowStart <= x.Start && x.Start <= nowEnd)
                .ToArray();
            
            if (selectedDate.IsToday())
            {
                // Today's earlier events are those from the previous day's end up to the window
                // start, excluding night events.
                var beforeStart = TimeZoneHelper.FromLocal(selectedDate.AddDays(-1).DayEnd());
                var allEventsBefore = eventsDb
                    .Where(x => beforeStart <= x.Start && x.Start < nowStart && !x.IsNight)
                    .ToArray();
                // The early events are marked Past before being merged and sorted with the current
                // ones. The whole merged list then goes through InsertGapes as one sequence.
                foreach (var item in allEventsBefore)
                    item.TimeState = TimeStateEnum.Past;
                allEventsNow = allEventsBefore
                    .Union(allEventsNow)
                    .OrderBy(x => x.Start)
                    .ToArray();
            }
            else
            {
                // On other days, the nearest preceding event is added as a neighbour.
                var allEventsBefore = eventsDb
                    .Where(x => x.Start < nowStart)
                    .ToArray();
                result.AddRange(GetLastEventAndGapBefore(allEventsBefore, allEventsNow));
            }

            result.AddRange(InsertGapes(allEventsNow, TimeStateEnum.Present));
            
            // As in day-first, today gets the base GetGapTillNow rather than a following
            // neighbour.
            if (selectedDate.IsToday())
                result.TryAdd(GetGapTillNow(selectedDate, allEventsNow));
            else
            {
                var allEventsNext = eventsDb
                    .Where(x => nowEnd < x.Start)
                    .ToArray();
                result.AddRange(GetFirstGapAndEventFromNext(allEventsNow, allEventsNext));
            }

            return result;
        }
        
        /// <summary>
        /// Checks in order: the start of the selected day's first night sleep; the end (or now) of
        /// the previous day's last day wake; the end (or now) of the previous day's last day item
        /// of any kind; and finally the end of the selected day.
        /// </summary>
        private static DateTimeOffset GetDateStartForNightFirst(
            DateTime selectedDate,
            IEnumerable<ISleepOrWake> orderedNow,
            IReadOnlyCollection<ISleepOrWake> orderedBefore)
        {
            var sleepFirstStart = orderedNow
                .OfType<ISleep>()
                .FirstOrDefault(x => x.IsNight);
            if (sleepFirstStart != null)
                return sleepFirstStart.Start;
            
            var lastWakeBefore = orderedBefore
                .OfType<IWake>()
                .LastOrDefault(x => x.IsDay());
            if (lastWakeBefore != null)
                return lastWakeBefore.EndOrNow();

            var lastWakeWithEndBefore = orderedBefore
                .LastOrDefault(x => x.IsDay());
            if (lastWakeWithEndBefore != null)
                return lastWakeWithEndBefore.EndOrNow();

            return TimeZoneHelper.FromLocal(selectedDate.DayEnd());
        }

        /// <summary>
        /// For today the window ends now. Otherwise it checks in order: the start of the next day's
        /// first night sleep; the end (or now) of the selected day's last day wake; the end (or
        /// now) of its last day item of any kind; and finally the end of the next day.
        /// </summary>
        private static DateTimeOffset GetDateEndForNightFirst(
            DateTime selectedDate,
            IReadOnlyCollection<ISleepOrWake> orderedNow,
            IEnumerable<ISleepOrWake> orderedNext)
        {
            if (selectedDate.IsToday())
                return TimeZoneHelper.Now();
            
            var sleepFirstStart = orderedNext
                .OfType<ISleep>()
                .FirstOrDefault(x => x.IsNight);
            if (sleepFirstStart != null)
                return sleepFirstStart.Start;

            var lastWakeNow = orderedNow
                .OfType<IWake>()
                .LastOrDefault(x => x.IsDay());
            if (lastWakeNow != null)
                return lastWakeNow.EndOrNow();

            var lastWakeWithEndNow = orderedNow
                .LastOrDefault(x => x.IsDay());
            if (lastWakeWithEndNow != null)
                return lastWakeWithEndNow.EndOrNow();

            return TimeZoneHelper.FromLocal(selectedDate.AddDays(1).DayEnd());
        }
        
        #endregion
    }
}
