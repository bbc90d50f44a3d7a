/*
 * Builds the sleep list for one selected date. GetSleepsAndWakes loads a child's sleeps from a
 * five-day window, splits them into previous, current and next day groups, and adds wake periods
 * between and around them; GetCells turns such a sequence into display cells, newest first. Days
 * are cut at anchors, the earliest day sleep starting on a date, and Filter picks one of four cut
 * rules depending on which anchors exist. In a "one past" mode, on today's morning or on
 * yesterday's evening, the list ends with a wake running to now. Preferences decide whether the
 * previous day's last sleep and the next day's first wake are shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BabySleepTracker.Features.Sleeps.SleepList.ViewModels.Items;
using BabySleepTracker.Infrastructure.Const;
using BabySleepTracker.Infrastructure.Controls;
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
using NodaTime;

namespace BabySleepTracker.Features.Sleeps.Infrastructure
{
    public sealed class SleepListDayFirstStrategy : SleepListStrategy
    {
        public override IReadOnlyList<CellItemBase> GetCells(DateTime selectedDate, IReadOnlyList<ISleepOrWake> sleepsAndWakes)
        {
            var result = new List<CellItemBase>();
            // Both counters are passed by ref on every loop pass, so GetDayBorderCell can keep
            // state from one item to the next.
            var leftBorder = 0;
            var rightBorder = 0;
            
            // When the previous day's last sleep is hidden and the list opens with a wake starting
            // after OtherConstant.DayStart, a time item for that wake's start is added before it.
            if (SleepPreferences.ShowLastSleepForYesterday == false)
            {
                if (sleepsAndWakes.FirstOrDefault() is IWake firstCell)
                {
                    if (firstCell.Start.TimeOfDay > OtherConstant.DayStart)
                    {
                        result.Add(new SleepListTimeItem(firstCell.Start));
                    }
                }
            }

            foreach (var item in sleepsAndWakes)
            {
                if (item is SleepDto sleep)
                {
                    result.Add(new SleepCellItem(sleep, selectedDate));
                }
                else if (item is IWake wake)
                {
                    result.Add(new WakeCellItem(wake));
                }

                // A day-border cell is requested after every item, not just sleeps, and TryAdd is
                // given whatever GetDayBorderCell returns.
                var dayBorderCell = GetDayBorderCell(selectedDate, item, sleepsAndWakes, ref leftBorder, ref rightBorder);
                result.TryAdd(dayBorderCell);
            }

            // Places, tags and order are applied only to sleep cells whose IsPresent is set; the
            // other sleep cells are left as built.
            InitSleepPlaces(result.OfType<SleepCellItem>().Where(x => x.IsPresent));
            InitTags(result.OfType<SleepCellItem>().Where(x => x.IsPresent));
            SetOrder(result.OfType<SleepCellItem>().Where(x => x.IsPresent));
            // Reversing happens after enrichment, so the last item added, usually the trailing
            // wake, ends up first.
            result.Reverse();
            return result;
        }

        public override IReadOnlyList<ISleepOrWake> GetSleepsAndWakes(DateTime selectedDate, string childId)
        {
            var result = new List<ISleepOrWake>();
            var newSelectedDate = selectedDate;

            // The query spans local midnight three days before to midnight two days after,
            // converted to UTC and inclusive at both ends. For a selected 10th this is the 7th
            // 00:00 to the 12th 00:00, which covers the day-before-yesterday lookup of the morning
            // mode and the next-day group.
            var query_start = TimeZoneHelper.FromLocalToUtc(selectedDate.Date.AddDays(-3), null);
            var query_end = TimeZoneHelper.FromLocalToUtc(selectedDate.Date.AddDays(+2), null);

            List<SleepDto> fromDb = SleepRepository.Table()
                .Where(x => x.ChildIdForSync == childId
                            && query_start <= x.StartTime && x.StartTime <= query_end)
                .Select(x => SleepConverter.ToDto(x))
                .OrderBy(x => x.Start)
                .ToList();

            // Each later group drops the ids taken by the group just before it, so a sleep inside
            // two overlapping day ranges is shown only once. The next group is checked only
            // against the current group, not against the previous one.
            var sleepsBefore = Filter(fromDb, selectedDate.AddDays(-1));
            var sleepsNow = Filter(fromDb, selectedDate, sleepsBefore.Select(x => x.DbId).ToArray());
            var sleepsNext = Filter(fromDb, selectedDate.AddDays(1), sleepsNow.Select(x => x.DbId).ToArray());

            var onePastMode = false;
            
            var point = TimeZoneHelper.Now().TrimSeconds();
            
            // Morning mode applies when today has no sleeps yet, the selected date is today and it
            // is before noon. Yesterday's last sleep must also be a finished day sleep or a
            // still-running night sleep. Yesterday's sleeps are then shown as the current day and
            // marked Present, the day before yesterday becomes the previous group, and the input
            // date moves back one day.
            if (!sleepsNow.Any() 
                 && sleepsBefore.Any() 
                 && (sleepsBefore.Last() is { IsNight: false, End: not null } 
                     || sleepsBefore.Last() is { IsNight: true, End: null })
                 && selectedDate.IsToday() 
                 && point.TimeOfDay < TimeSpan.FromHours(12))
            {
                onePastMode = true;
                sleepsNow = sleepsBefore.ToArray();
                
                SetTimeState(sleepsNow, TimeStateEnum.Present);
                
                sleepsBefore = Filter(fromDb, selectedDate.AddDays(-2));
                newSelectedDate = selectedDate.AddDays(-1);
            }
            
            else if (sleepsNow.Any() 
                     && (sleepsNow.Last() is { IsNight: false, End: not null } 
                         || sleepsNow.Last() is { IsNight: true, End: null })
                     && !sleepsNext.Any()
                     && selectedDate.IsYesterday() 
                     && point.TimeOfDay > TimeSpan.FromHours(18))
            {
                onePastMode = true;
            }
            
            // The sequence is built in time order: the previous day's last sleep and the wake
            // after it, then the current sleeps with their inserted wakes, then at most one
            // trailing wake.
            result.AddRange(GetLastSleepBeforeAndFirstWake(sleepsBefore, sleepsNow));
            result.AddRange(InsertWakes(sleepsNow));

            if (onePastMode == false)
            {
                // Outside the two modes, a list for today ends with a wake to now, and a list for
                // any other date ends with a wake to the next day's first sleep.
                if (selectedDate.IsToday())
                {
                    result.TryAdd(GetWakeToNow(sleepsBefore, sleepsNow));
                }
                else
                {
                    result.TryAdd(GetWakeToNext(sleepsNow, sleepsNext));
                }
            }
            else
            {
                result.TryAdd(GetWakeToNow(sleepsBefore, sleepsNow));
            }

            // newSelectedDate differs from selectedDate only in morning mode, where it is one day
            // earlier.
            SetInputDate(newSelectedDate, result);
            
            return result;
        }
        
        public SleepListDayFirstStrategy(ISleepRepository sleepRepository, ISleepNormRepository sleepNormRepository) : base(sleepRepository, sleepNormRepository)
        {
        }

        /// <summary>
        /// Splits the sorted list into the sleeps that belong to one date. If both the date's
        /// anchor and the next date's anchor exist, it cuts between them; otherwise it uses
        /// whichever anchor exists with a fixed bound, or fixed bounds alone. Sleeps whose DbId is
        /// in ids are then removed; a null or empty ids skips this step.
        /// </summary>
        private static IReadOnlyList<ISleep> Filter(List<SleepDto> fromDb, DateTime selectedDate, IReadOnlyList<int> ids = null)
        {
            IReadOnlyList<ISleep> res;
            
            // fromDb is sorted by Start, so Find returns the earliest day sleep whose Start.Date,
            // taken in its own offset, equals the date.
            var dbDatePoint = fromDb.Find(x => x.Start.Date == selectedDate.Date && x.IsDay())?.Start;
            var tomorrowDatePoint = fromDb.Find(x => x.Start.Date == selectedDate.Date.AddDays(1) && x.IsDay())?.Start;

            if (dbDatePoint != null && tomorrowDatePoint != null)
            {
                res = FilterBetweenAnchors(dbDatePoint.Value, tomorrowDatePoint.Value, fromDb);
            }
            else if (tomorrowDatePoint != null)
            {
                res = FilterWithNextAnchor(selectedDate, tomorrowDatePoint.Value, fromDb);
            }
            else if (dbDatePoint != null)
            {
                res = FilterWithThisAnchor(selectedDate, dbDatePoint.Value, fromDb);
            }
            else
            {
                res = FilterWithoutAnchors(selectedDate, fromDb);
            }

            if (ids?.Any() == true)
            {
                return res.Where(sleep => !ids.Contains(sleep.DbId)).ToArray();
            }

            return res;
        } 
        
        /// <summary>
        /// Uses the half-open range [startNow, startNext). For example, with anchors at 09:30 on
        /// the 10th and 10:00 on the 11th, everything starting from 09:30 on the 10th up to just
        /// before 10:00 on the 11th belongs to the 10th, including that night's sleep.
        /// </summary>
        private static IReadOnlyList<ISleep> FilterBetweenAnchors(DateTimeOffset startNow, DateTimeOffset startNext, IReadOnlyList<ISleep> fromDb)
        {
            var result = new List<ISleep>();
            
            foreach (var sleep in fromDb.OrderBy(x => x.Start))
            {
                if (startNow <= sleep.Start && sleep.Start < startNext)
                {
                    result.Add(sleep);
                }
            }
            return result;
        }
        /// <summary>
        /// Without an anchor for this date, the lower bound is 06:00 of the selected date, compared
        /// on Start.DateTime without offset. After that, night sleeps are kept only if they start
        /// at or after DayTimeHelper.DayStart(selectedDate), while day sleeps in range are always
        /// kept.
        /// </summary>
        private static IReadOnlyList<ISleep> FilterWithNextAnchor(DateTime selectedDate, DateTimeOffset startNext, IReadOnlyList<ISleep> fromDb)
        {
            var startNow = selectedDate.Date.Add(TimeSpan.FromHours(6));
            var range1 = new List<ISleep>(fromDb.Count);
            
            foreach (var sleep in fromDb)
            {
                if (startNow <= sleep.Start.DateTime && sleep.Start < startNext)
                {
                    range1.Add(sleep);
                }
            }

            var range2 = new List<ISleep>(range1.Count);

            var nightPoint = DayTimeHelper.DayStart(selectedDate);

            foreach (var sleep in range1.OrderBy(x => x.Start))
            {
                if (sleep.IsNight == false || sleep.Start.DateTime >= nightPoint)
                {
                    range2.Add(sleep);
                }
            }
            return range2;
        }
        /// <summary>
        /// Without a next anchor, the upper bound is noon of the next date. Day sleeps count only
        /// if they start on the selected date, and night sleeps starting on it always count. A
        /// night sleep on the next date counts if it starts before that date's DayStart. If it
        /// starts later, it counts only when it begins less than 10 hours after the previous
        /// candidate ended, or after now if that one is still running. For example, a 9-hour gap
        /// keeps the sleep and an 11-hour gap drops it.
        /// </summary>
        private static IReadOnlyList<ISleep> FilterWithThisAnchor(DateTime selectedDate, DateTimeOffset startNow, IReadOnlyList<ISleep> fromDb)
        {
            var nextDate = selectedDate.AddDays(1);
            var startNext = nextDate.Date.Add(TimeSpan.FromHours(12));
            
            var range0 = new List<ISleep>();

            foreach (var sleep in fromDb)
            {
                if (startNow <= sleep.Start && sleep.Start < startNext)
                {
                    range0.Add(sleep);
                }
            }

            var range1 = new List<ISleep>();

            var nextStart = DayTimeHelper.DayStart(nextDate);
            
            for(var i=0; i < range0.Count; i++)
            {
                var sleep = range0[i];
                
                if (sleep.IsDay())
                {
                    if (sleep.Start.Date == selectedDate.Date)
                    {
                        range1.Add(sleep);
                    }
                }
                else
                {
                    if(sleep.Start.Date == selectedDate.Date)
                    {
                        range1.Add(sleep);
                    }
                    else if (sleep.Start.Date == nextDate.Date)
                    {
                        if(sleep.Start.DateTime < nextStart)
                        {
                            range1.Add(sleep);
                        }
                        else
                        {
                            // For the first candidate, i - 1 is -1, ElementAtOrDefault returns
                            // null and the sleep is dropped.
                            var prev = range0.ElementAtOrDefault(i - 1);

                            if(prev != null)
                            {
                                var len = TimeSpanHelper.GetDuration(prev.EndOrNow(), sleep.Start).TotalHours;

                                if(len < 10)
                                {
                                    range1.Add(sleep);
                                }
                            }
                        }
                    }
                }
            }

            return range1.OrderBy(x => x.Start).ToArray();
        }
        /// <summary>
        /// With no anchors, a day sleep is kept by its start date, and any other sleep by a start
        /// between 06:00 of the selected date and noon of the next date.
        /// </summary>
        private static IReadOnlyList<ISleep> FilterWithoutAnchors(DateTime selectedDate, IReadOnlyList<ISleep> fromDb)
        {
            var startNow = selectedDate.Date.Add(TimeSpan.FromHours(6));
            var startNext = selectedDate.AddDays(1).Date.Add(TimeSpan.FromHours(12)); 
            
            var range1 = new List<ISleep>();
            
            foreach (var sleep in fromDb.OrderBy(x => x.Start))
            {
                var f = sleep.IsDay() ? sleep.Start.Date == selectedDate.Date : startNow <= sleep.Start.DateTime && sleep.Start.DateTime < startNext;
                
                if (f)
                {
                    range1.Add(sleep);
                }
            }
                
            var range2 = new List<ISleep>();

            foreach (var sleep in range1)
            {
                range2.Add(sleep);
            }

            return range2;
        }
        
        /// <summary>
        /// Works only if the previous group's last sleep has ended. When ShowLastSleepForYesterday
        /// is on, that same object is marked Past and included. A wake from its end to the first
        /// current sleep is added when MaxWakeDurationCheck with limit 20 passes.
        /// </summary>
        private static IEnumerable<ISleepOrWake> GetLastSleepBeforeAndFirstWake(IReadOnlyList<ISleep> orderedBefore, IReadOnlyList<ISleep> orderedNow)
        {
            var result = new List<ISleepOrWake>();
            
            if(orderedBefore.LastOrDefault() is { End: not null } before)
            {
                if (SleepPreferences.ShowLastSleepForYesterday)
                {
                    before.TimeState = TimeStateEnum.Past;
                    result.Add(before);
                }

                if (orderedNow.FirstOrDefault() is { } now)
                {
                    if (MaxWakeDurationCheck(before.End.Value, now.Start, 20))
                    {
                        var wake = new WakeDto(before.End.Value, now.Start, false);
                        result.Add(wake);
                    }
                }
            }
            
            return result;
        }
        /// <summary>
        /// Returns null unless SleepList_ShowFirstWakeForTomorrow is on and the current group's
        /// last sleep has ended. It first tries a Future wake up to the next group's first sleep,
        /// marked night only when both sleeps are night sleeps. If there is no next sleep or the
        /// check fails, it falls back to a Future day wake up to now.
        /// </summary>
        private static IWake GetWakeToNext(IReadOnlyList<ISleep> orderedNow, IReadOnlyList<ISleep> orderedNext)
        {
            IWake result = null;
            var now = TimeZoneHelper.Now().TrimSeconds();

            if (SleepPreferences.SleepList_ShowFirstWakeForTomorrow)
            {
                if (orderedNow.LastOrDefault() is { End: not null } last)
                {
                    if (orderedNext.FirstOrDefault() is { } firstNext)
                    {
                        if (MaxWakeDurationCheck(last.End.Value, firstNext.Start, 20))
                        {
                            var is_night = last.IsNight && firstNext.IsNight;

                            result = new WakeDto(last.End.Value, firstNext.Start, is_night)
                            {
                                TimeState = TimeStateEnum.Future
                            };
                            
                            return result;
                        }
                    }
                    
                    if (MaxWakeDurationCheck(last.End.Value, now, 20))
                    {
                        result = new WakeDto(last.End.Value, now, false)
                        {
                            TimeState = TimeStateEnum.Future
                        };
                    }
                }
            }
            
            return result;
        }
        /// <summary>
        /// When the current group has sleeps, the wake runs from the end of its last sleep to now
        /// and copies that sleep's IsNight; a still-running last sleep gives null. When the group
        /// is empty, only a finished night sleep that ends the previous group yields a wake, and
        /// that wake is a day wake.
        /// </summary>
        private static IWake GetWakeToNow(IReadOnlyList<ISleep> orderedBefore, IReadOnlyList<ISleep> orderedNow)
        {
            IWake result = null;
            var now = TimeZoneHelper.Now().TrimSeconds();
            
            if (orderedNow.LastOrDefault() is { } lastCellNow)
            {
                if (lastCellNow.End.HasValue && MaxWakeDurationCheck(lastCellNow.End.Value, now, 20))
                {
                    result = new WakeDto(lastCellNow.End.Value, now, lastCellNow.IsNight);
                }
            }
            else if (orderedBefore.LastOrDefault() is { End: not null, IsNight: true } last)
            {
                if (MaxWakeDurationCheck(last.End.Value, now, 20))
                {
                    result = new WakeDto(last.End.Value, now, false);
                }
            }

            return result;
        }
    }
}
