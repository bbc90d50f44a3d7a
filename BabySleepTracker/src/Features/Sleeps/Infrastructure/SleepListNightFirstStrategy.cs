/*
 * Builds the sleep list for one child around a selected date, with periods that run from one
 * day-sleep anchor to the next rather than from midnight to midnight. GetSleepsAndWakes loads the
 * child's sleeps over a five-day window and splits them into three consecutive periods: before,
 * now and next. Each period is produced by Filter, which picks one of four strategies depending on
 * which anchors exist. It then builds a chronological list of the current sleeps with wakes
 * between them, plus bridging items from the neighbouring periods. GetCells turns that list into
 * display cells and reverses it. The current clock time and SleepPreferences flags steer both
 * steps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BabySleepTracker.Features.Sleeps.SleepList.ViewModels.Items;
using BabySleepTracker.Infrastructure.Const;
using BabySleepTracker.Infrastructure.Data.Converters.Sleep;
using BabySleepTracker.Infrastructure.Data.Repositories.SleepNorms;
using BabySleepTracker.Infrastructure.Data.Repositories.Sleeps;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Preferences;
using BabySleepTracker.Infrastructure.ViewModels.Items.Base;
using BabySleepTracker.Models.Db.Sleeps;
using BabySleepTracker.Models.Dto.Sleep;
using BabySleepTracker.Models.Enums;
using BabySleepTracker.Models.Extensions;

namespace BabySleepTracker.Features.Sleeps.Infrastructure
{
    public sealed class SleepListNightFirstStrategy : SleepListStrategy
    {
        /// <summary>
        /// Walks the list in chronological order. Each SleepDto becomes a SleepCellItem tied to
        /// selectedDate, and each IWake becomes a WakeCellItem. Every element, even one of neither
        /// kind, is then offered to GetDayBorderCell. countDays and countNights are passed by ref,
        /// so their counts carry over from one element to the next.
        /// </summary>
        public override IReadOnlyList<CellItemBase> GetCells(DateTime selectedDate, IReadOnlyList<ISleepOrWake> sleepsAndWakes)
        {
            var items = new List<CellItemBase>();
            var countDays = 0;
            var countNights = 0;
            for (var i = 0; i < sleepsAndWakes.Count; i++)
            {
                var sleepOrWake = sleepsAndWakes[i];
                if (sleepOrWake is SleepDto sleep)
                {
                    items.Add(new SleepCellItem(sleep, selectedDate));
                }
                else if (sleepOrWake is IWake wake)
                {
                    items.Add(new WakeCellItem(wake));
                }

                var sleepBorder = GetDayBorderCell(selectedDate, sleepOrWake, sleepsAndWakes, ref countDays, ref countNights);
                items.TryAdd(sleepBorder);
            }

            // On a date that is neither today nor yesterday, and with the next day's first sleep
            // hidden, a time marker is appended at the end of the trailing wake. This happens only
            // when that wake ends before OtherConstant.DayEnd.
            if (!NodaTimeHelper.IsToday(selectedDate) && !NodaTimeHelper.IsYesterday(selectedDate) && !SleepPreferences.SleepList_ShowFirstWakeForTomorrow)
            {
                var last = sleepsAndWakes.LastOrDefault();
                if (last is IWake wake && last.End.HasValue)
                {
                    if (wake.End.Value.TimeOfDay < OtherConstant.DayEnd)
                    {
                        items.Add(new SleepListTimeItem(wake.End.Value));
                    }
                }
            }

            // Only sleep cells whose IsPresent is true reach the three initializers. Past and
            // future neighbours added from the adjacent periods get no places, tags or order.
            InitSleepPlaces(items.OfType<SleepCellItem>().Where(x => x.IsPresent));
            InitTags(items.OfType<SleepCellItem>().Where(x => x.IsPresent));
            SetOrder(items.OfType<SleepCellItem>().Where(x => x.IsPresent));

            // SetOrder runs before the reversal, so it sees sleeps in chronological order, while
            // the returned list runs from latest to earliest.
            items.Reverse();

            return items;
        }

        public override IReadOnlyList<ISleepOrWake> GetSleepsAndWakes(DateTime selectedDate, string childId)
        {
            var resultItems = new List<ISleepOrWake>();

            var inputDate = selectedDate;

            // The window runs from local midnight two days before to local midnight three days
            // after, converted to UTC. For the 10th this is the 8th 00:00 to the 13th 00:00. That
            // covers Filter on the 8th, which looks ahead to the 9th, and Filter on the 11th,
            // which looks at the 12th as far as 18:00. The OrderBy on Start is what lets FindLast
            // in Filter find the latest day-sleep.
            var queryStart = TimeZoneHelper.FromLocalToUtc(selectedDate.Date.AddDays(-2));
            var queryEnd = TimeZoneHelper.FromLocalToUtc(selectedDate.Date.AddDays(3));
            var sleepsFromDb = SleepRepository.Table()
                .Where(x =>
                    x.ChildIdForSync == childId &&
                    queryStart <= x.StartTime && x.StartTime <= queryEnd)
                .Select(x => SleepConverter.ToDto(x))
                .OrderBy(x => x.Start)
                .ToList();

            // Each period drops the DbIds already taken by the period just before it. A sleep that
            // falls in two overlapping windows is therefore shown once, in the earlier period.
            var itemsBefore = Filter(sleepsFromDb, selectedDate.AddDays(-1));
            var itemsNow = Filter(sleepsFromDb, selectedDate, itemsBefore.Select(x => x.DbId).ToArray());
            var itemsNext = Filter(sleepsFromDb, selectedDate.AddDays(1), itemsNow.Select(x => x.DbId).ToArray());

            var needSetTimeState = false;
            var now = TimeZoneHelper.Now().TrimSeconds();

            // This is the morning fallback. If it is today before 16:00, today's period is still
            // empty and yesterday's is not, yesterday's period is shown as the current one and
            // marked Present. The before period is then recomputed from two days back, with no id
            // exclusion, and inputDate moves one day back.
            if (NodaTimeHelper.IsToday(selectedDate) &&
                now.TimeOfDay < TimeSpan.FromHours(16) &&
                !itemsNow.Any() &&
                itemsBefore.Any())
            {
                needSetTimeState = true;

                itemsNow = itemsBefore.ToArray();
                SetTimeState(itemsNow, TimeStateEnum.Present);

                itemsBefore = Filter(sleepsFromDb, selectedDate.AddDays(-2));
                inputDate = selectedDate.AddDays(-1);
            }
            else if (NodaTimeHelper.IsYesterday(selectedDate) &&
                     now.TimeOfDay > TimeSpan.FromHours(16) &&
                     itemsNow.Any() &&
                     !itemsNext.Any())
            {
                needSetTimeState = true;
            }

            // The result is built in chronological order: the tail of the previous period first,
            // then the current sleeps with wakes inserted between them, then one trailing wake.
            resultItems.AddRange(GetLastWakeFromBefore(itemsBefore, itemsNow));
            resultItems.AddRange(InsertWakes(itemsNow));
            if (!needSetTimeState)
            {
                // The wake that ends at the current time, from GetWakeToNow, is used only for
                // today's page when no fallback applied. Every other case bridges to the next
                // period instead.
                if (NodaTimeHelper.IsToday(selectedDate))
                {
                    resultItems.TryAdd(GetWakeToNow(itemsBefore, itemsNow));
                }
                else
                {
                    resultItems.AddRange(GetLastWakeFromNowToNext(itemsNow, itemsNext));
                }
            }
            else
            {
                resultItems.AddRange(GetLastWakeFromNowToNext(itemsNow, itemsNext));
            }

            // inputDate differs from selectedDate only after the morning fallback, where it is one
            // day earlier.
            SetInputDate(inputDate, resultItems);

            return resultItems;
        }

        public SleepListNightFirstStrategy(ISleepRepository sleepRepository, ISleepNormRepository sleepNormRepository)
            : base(sleepRepository, sleepNormRepository)
        {
        }

        /// <summary>
        /// A day starts at the end of the last day-sleep that began on that date and runs until the
        /// end of the last day-sleep that began the next date. Missing anchors fall back to fixed
        /// clock bounds in FilterWithNextAnchor, FilterWithThisAnchor and FilterWithoutAnchors.
        /// </summary>
        static IReadOnlyList<ISleep> Filter(List<SleepDto> fromDb, DateTime selectedDate, IReadOnlyList<int> ids = null)
        {
            // ?.End yields null both when no day-sleep started on that date and when the latest
            // one has no End yet. An unfinished last day-sleep therefore counts as a missing
            // anchor.
            var dayOnSelectedDateEndNullable = fromDb.FindLast(x => x.Start.Date == selectedDate.Date && x.IsDay())?.End;
            var dayOnNextDateEndNullable = fromDb.FindLast(x => x.Start.Date == selectedDate.AddDays(1).Date && x.IsDay())?.End;

            IReadOnlyList<ISleep> items;
            if (dayOnSelectedDateEndNullable.HasValue && dayOnNextDateEndNullable.HasValue)
            {
                items = FilterBetweenAnchors(dayOnSelectedDateEndNullable.Value, dayOnNextDateEndNullable.Value, fromDb);
            }
            else if (dayOnNextDateEndNullable.HasValue)
            {
                items = FilterWithNextAnchor(selectedDate, dayOnNextDateEndNullable.Value, fromDb);
            }
            else if (dayOnSelectedDateEndNullable.HasValue)
            {
                items = FilterWithThisAnchor(selectedDate, dayOnSelectedDateEndNullable.Value, fromDb);
            }
            else
            {
                items = FilterWithoutAnchors(selectedDate, fromDb);
            }

            // A null or empty ids list returns the period unfiltered.
            if (!(ids?.Any() ?? false))
            {
                return items;
            }

            return items.Where(sleep => !ids.Contains(sleep.DbId)).ToArray();
        }

        /// <summary>
        /// The range is half-open on Start. A sleep starting exactly at startNext belongs to the
        /// following period. Both bounds receive the end times of the anchor sleeps.
        /// </summary>
        static IReadOnlyList<ISleep> FilterBetweenAnchors(DateTimeOffset startNow, DateTimeOffset startNext, IReadOnlyList<ISleep> fromDb)
        {
            var items = new List<ISleep>();

            foreach (var sleep in fromDb.OrderBy(x => x.Start))
            {
                if (startNow <= sleep.Start && sleep.Start < startNext)
                {
                    items.Add(sleep);
                }
            }

            return items;
        }

        /// <summary>
        /// Candidates start at 18:00 on the selected date, compared on the offset's wall-clock
        /// DateTime, and end before the next anchor. Among them, night sleeps are always kept, but
        /// a day-sleep is kept only if it starts at or after DayEnd of the selected date.
        /// </summary>
        static IReadOnlyList<ISleep> FilterWithNextAnchor(DateTime selectedDate, DateTimeOffset startNext, IReadOnlyList<ISleep> fromDb)
        {
            var dayNow = selectedDate.Date.Add(TimeSpan.FromHours(18));
            var filteredNow = new List<ISleep>(fromDb.Count);
            foreach (var sleep in fromDb)
            {
                if (dayNow <= sleep.Start.DateTime && sleep.Start < startNext)
                {
                    filteredNow.Add(sleep);
                }
            }

            var items = new List<ISleep>(filteredNow.Count);
            var dayEnd = DayTimeHelper.DayEnd(selectedDate);
            foreach (var sleep in filteredNow.OrderBy(x => x.Start))
            {
                if (!sleep.IsDay() || sleep.Start.DateTime >= dayEnd)
                {
                    items.Add(sleep);
                }
            }

            return items;
        }

        /// <summary>
        /// Candidates run from this anchor to 18:00 on the next date. A day-sleep is kept only if
        /// it started on the next date. A night sleep is kept if it started on the selected date,
        /// or on the next date before that date's DayEnd. A later night sleep is kept only as a
        /// continuation, as described below.
        /// </summary>
        static IReadOnlyList<ISleep> FilterWithThisAnchor(DateTime selectedDate, DateTimeOffset startNow, IReadOnlyList<ISleep> fromDb)
        {
            var dayNext = selectedDate.AddDays(1).Date.Add(TimeSpan.FromHours(18));
            var filteredNow = new List<ISleep>();
            foreach (var sleep in fromDb)
            {
                if (startNow <= sleep.Start && sleep.Start.DateTime < dayNext)
                {
                    filteredNow.Add(sleep);
                }
            }

            var items = new List<ISleep>();
            var dayEnd = DayTimeHelper.DayEnd(selectedDate.AddDays(1));

            for (var i = 0; i < filteredNow.Count; i++)
            {
                var sleep = filteredNow[i];

                if (sleep.IsDay())
                {
                    if (sleep.Start.Date == selectedDate.AddDays(1).Date)
                    {
                        items.Add(sleep);
                    }
                }
                else if (sleep.Start.Date == selectedDate.Date)
                {
                    items.Add(sleep);
                }
                else if (sleep.Start.Date == selectedDate.AddDays(1).Date)
                {
                    if (sleep.Start.DateTime < dayEnd)
                    {
                        items.Add(sleep);
                    }
                    else
                    {
                        // previous is the preceding candidate in filteredNow, not in items.
                        // filteredNow keeps fromDb's Start order. At i = 0, ElementAtOrDefault(-1)
                        // returns null, so the first candidate can never qualify through this
                        // branch.
                        var previous = filteredNow.ElementAtOrDefault(i - 1);
                        if (previous != null && previous.IsNight && MaxWakeDurationCheck(previous.EndOrNow(), sleep.Start, 10))
                        {
                            items.Add(sleep);
                        }
                    }
                }
            }

            return items.OrderBy(x => x.Start).ToArray();
        }

        /// <summary>
        /// With no anchors on either date, day-sleeps are taken by calendar date, namely the next
        /// date. Night sleeps are taken between DayEnd of the selected date and DayEnd of the next
        /// date.
        /// </summary>
        static IReadOnlyList<ISleep> FilterWithoutAnchors(DateTime selectedDate, IReadOnlyList<ISleep> fromDb)
        {
            var dayStart = DayTimeHelper.DayEnd(selectedDate);
            var dayEnd = DayTimeHelper.DayEnd(selectedDate.AddDays(1));

            var filteredNow = new List<ISleep>();
            foreach (var sleep in fromDb)
            {
                var include = sleep.IsDay()
                    ? sleep.Start.Date == selectedDate.AddDays(1).Date
                    : dayStart <= sleep.Start.DateTime && sleep.Start.DateTime < dayEnd;

                if (include)
                {
                    filteredNow.Add(sleep);
                }
            }

            var items = new List<ISleep>();
            // The copy keeps fromDb's order, which is already sorted by Start.
            foreach (var sleep in filteredNow)
            {
                items.Add(sleep);
            }

            return items;
        }

        /// <summary>
        /// Returns nothing unless ShowLastSleepForYesterday is set. Otherwise it returns the
        /// previous period's last sleep, if that sleep has ended, and marks it Past on the shared
        /// object itself. A Past wake follows it. That wake runs to the first current sleep when
        /// that sleep is a night sleep and the gap passes MaxWakeDurationCheck with 20. Failing
        /// that, it runs to the current time when that gap passes the same check.
        /// </summary>
        static IEnumerable<ISleepOrWake> GetLastWakeFromBefore(IReadOnlyList<ISleep> orderedBefore, IReadOnlyList<ISleep> orderedNow)
        {
            var result = new List<ISleepOrWake>();
            if (SleepPreferences.ShowLastSleepForYesterday)
            {
                var now = TimeZoneHelper.Now().TrimSeconds();

                var lastBeforeCell = orderedBefore.LastOrDefault();
                if (lastBeforeCell != null && lastBeforeCell.End.HasValue)
                {
                    lastBeforeCell.TimeState = TimeStateEnum.Past;
                    result.Add(lastBeforeCell);

                    var firstNow = orderedNow.FirstOrDefault();
                    if (firstNow != null && firstNow.IsNight && MaxWakeDurationCheck(lastBeforeCell.End.Value, firstNow.Start, 20))
                    {
                        result.Add(new WakeDto(lastBeforeCell.End.Value, firstNow.Start, false){TimeState = TimeStateEnum.Past});
                    }
                    else
                    {
                        if (MaxWakeDurationCheck(lastBeforeCell.End.Value, now, 20))
                        {
                            result.Add(new WakeDto(lastBeforeCell.End.Value, now, false){TimeState = TimeStateEnum.Past});
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// While the last current sleep is still running, no wake is produced, and null goes to the
        /// caller's TryAdd. A finished last sleep gives a wake to the current time that copies its
        /// IsNight. When the current period is empty, the wake comes from the previous period's
        /// last sleep, but only if that sleep has ended, is not a night sleep and passes the check
        /// with 20.
        /// </summary>
        static IWake GetWakeToNow(IReadOnlyList<ISleep> orderedBefore, IReadOnlyList<ISleep> orderedNow)
        {
            IWake result = null;

            var now = TimeZoneHelper.Now().TrimSeconds();

            var last = orderedNow.LastOrDefault();
            if (last != null)
            {
                if (last.End.HasValue)
                {
                    result = new WakeDto(last.End.Value, now, last.IsNight);
                }
            }
            else
            {
                var lastAlreadyIsEnded = orderedBefore.LastOrDefault();
                if (lastAlreadyIsEnded != null)
                {
                    if (lastAlreadyIsEnded.End.HasValue && !lastAlreadyIsEnded.IsNight)
                    {
                        if (MaxWakeDurationCheck(lastAlreadyIsEnded.End.Value, now, 20))
                        {
                            result = new WakeDto(lastAlreadyIsEnded.End.Value, now, false);
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Bridges from the end of the last current sleep. If the gap to the first next sleep
        /// passes the check, the wake goes to that sleep and is flagged night only when both sleeps
        /// are night sleeps. Otherwise it goes to the current time if that gap passes. An empty or
        /// unfinished current period yields nothing.
        /// </summary>
        static IEnumerable<ISleepOrWake> GetLastWakeFromNowToNext(IReadOnlyList<ISleep> orderedNow, IReadOnlyList<ISleep> orderedNext)
        {
            var result = new List<ISleepOrWake>();

            var now = TimeZoneHelper.Now().TrimSeconds();

            var lastNow = orderedNow.LastOrDefault();
            if (lastNow != null)
            {
                if (lastNow.End.HasValue)
                {
                    var firstNext = orderedNext.FirstOrDefault();
                    if (firstNext != null && MaxWakeDurationCheck(lastNow.End.Value, firstNext.Start, 20))
                    {
                        var isBothNight = lastNow.IsNight && firstNext.IsNight;
                        result.Add(new WakeDto(lastNow.End.Value, firstNext.Start, isBothNight));
                        // With this preference, the next period's first sleep is appended too and
                        // marked Future on the shared object. In that case GetCells skips its
                        // trailing time marker.
                        if (SleepPreferences.SleepList_ShowFirstWakeForTomorrow)
                        {
                            firstNext.TimeState = TimeStateEnum.Future;
                            result.Add(firstNext);
                        }
                    }
                    else
                    {
                        if (MaxWakeDurationCheck(lastNow.End.Value, now, 20))
                        {
                            result.Add(new WakeDto(lastNow.End.Value, now, false));
                        }
                    }
                }
            }

            return result;
        }
    }
}
