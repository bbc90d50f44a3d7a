/*
 * Builds one day's sleep list for a child, with midnight as the day boundary. GetSleepsAndWakes
 * loads nearby sleeps, sorts them by day and fills the gaps between them with wake entries,
 * including one from midnight and one up to midnight or up to now. GetCells then turns that
 * sequence into display cells, adds time markers at the day boundaries and returns them in reverse
 * order. Both rely on the base class to insert the inner wakes and to set places, tags and order.
 */
using BabySleepTracker.Infrastructure.Const;
using BabySleepTracker.Infrastructure.Data.Converters.Sleep;
using BabySleepTracker.Infrastructure.Data.Repositories.SleepNorms;
using BabySleepTracker.Infrastructure.Data.Repositories.Sleeps;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.ViewModels.Items.Base;
using BabySleepTracker.Features.Sleeps.SleepList.ViewModels.Items;
using BabySleepTracker.Models.Dto.Sleep;
using BabySleepTracker.Models.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BabySleepTracker.Features.Sleeps.Infrastructure
{
    public sealed class SleepListMidnightStrategy : SleepListStrategy
    {
        /// <summary>
        /// Expects sleepsAndWakes in ascending time order, as GetSleepsAndWakes returns it.
        /// Reversing at the end puts the latest entry first.
        /// </summary>
        public override IReadOnlyList<CellItemBase> GetCells(DateTime selectedDate, IReadOnlyList<ISleepOrWake> sleepsAndWakes)
        {
            var cells = new List<SleepListCellItemBase>();
            var first = sleepsAndWakes.FirstOrDefault();
            // A marker is shown before the list only when the day opens with a wake that starts
            // exactly at OtherConstant.DayStart.
            if (first is IWake)
            {
                if (first.Start.TimeOfDay == OtherConstant.DayStart)
                {
                    cells.Add(new SleepListTimeItem(first.Start));
                }
            }
            foreach (var item in sleepsAndWakes)
            {
                // Only SleepDto instances become sleep cells. Any other ISleepOrWake that is not
                // an IWake produces no cell.
                var sleep = item as SleepDto;
                if (sleep != null)
                {
                    cells.Add(new SleepCellItem(sleep, selectedDate));
                }
                else
                {
                    var wake = item as IWake;
                    if (wake != null)
                    {
                        cells.Add(new WakeCellItem(wake));
                    }
                }
            }
            var last = sleepsAndWakes.LastOrDefault();
            if (last is IWake)
            {
                // If the final wake runs past its start date, a marker at the start of its
                // EndOrNow date is added after it.
                if (last.Start.Date != last.EndOrNow().Date)
                {
                    var midnightTime = last.EndOrNow().TrimTime();
                    cells.Add(new SleepListTimeItem(midnightTime));
                }
            }
            // These steps see only the sleep cells. They run before the reverse, so they get the
            // sleeps in ascending order.
            InitSleepPlaces(cells.OfType<SleepCellItem>());
            InitTags(cells.OfType<SleepCellItem>());
            SetOrder(cells.OfType<SleepCellItem>());
            cells.Reverse();
            return cells;
        }

        public override IReadOnlyList<ISleepOrWake> GetSleepsAndWakes(DateTime selectedDate, string childId)
        {
            var sleeps = new List<ISleepOrWake>();

            // The query window reaches three days either side of the date. For the 10th it spans
            // the 7th 00:00 to the 13th 00:00 local time, converted to UTC, so the previous and
            // next days are fully covered.
            var queryStart = TimeZoneHelper.FromLocalToUtc(selectedDate.Date.AddDays(-3));
            var queryEnd = TimeZoneHelper.FromLocalToUtc(selectedDate.Date.AddDays(3));

            var orderedSql = SleepRepository.Table()
                .Where(x => x.ChildIdForSync == childId && queryStart <= x.StartTime && x.StartTime <= queryEnd)
                .Select(x => SleepConverter.ToDto(x)).OrderBy(x => x.Start).ToList();

            // One query result is split into previous, selected and next day using Filter. A sleep
            // that crosses midnight can fall into two of these lists.
            var orderedBeforeSql = orderedSql.FindAll(x => Filter(x, selectedDate.AddDays(-1)));
            var orderedNowSql = orderedSql.FindAll(x => Filter(x, selectedDate));

            // Wake order matters: the wake from midnight comes first, then the base class's wakes
            // between the selected day's sleeps, then the trailing wake.
            sleeps.TryAdd(GetWakeFromMidnight(selectedDate, orderedBeforeSql, orderedNowSql));
            sleeps.AddRange(InsertWakes(orderedNowSql));

            // On today the trailing wake runs to the current time. On other days it runs to the
            // next midnight and needs the next day's sleeps.
            if (NodaTimeHelper.IsToday(selectedDate))
            {
                sleeps.TryAdd(GetWakeTillNow(orderedNowSql));
            }
            else
            {
                var orderedNextSql = orderedSql.FindAll(x => Filter(x, selectedDate.AddDays(1)));
                sleeps.TryAdd(GetWakeTillMidnight(selectedDate, orderedNowSql, orderedNextSql));
            }

            SetInputDate(selectedDate, sleeps);

            return sleeps;
        }

        public SleepListMidnightStrategy(ISleepRepository sleepRepository, ISleepNormRepository sleepNormRepository) : base(sleepRepository, sleepNormRepository)
        {

        }

        /// <summary>
        /// True when the sleep starts on the date, or starts the day before and ends on it. For
        /// example, a sleep from the 9th 22:00 to the 10th 06:00 matches both the 9th and the 10th.
        /// </summary>
        private static bool Filter(ISleep sleepFromDb, DateTime selectedDate)
        {
            bool result = false;
            if (sleepFromDb.IsStartIn(selectedDate))
            {
                result = true;
            }
            else
            {
                if (sleepFromDb.IsStartIn(selectedDate.AddDays(-1)) && sleepFromDb.IsEndIn(selectedDate))
                {
                    result = true;
                }
            }
            return result;
        }

        private static IWake GetWakeFromMidnight(DateTime selectedDate, IReadOnlyList<ISleep> orderedBefore, IReadOnlyList<ISleep> orderedNow)
        {
            IWake result = null;
            var lastBefore = orderedBefore.LastOrDefault();
            if (lastBefore != null)
            {
                // The previous day's last sleep must have ended and must have started on that day,
                // not on the day before it.
                if (lastBefore.End != null && lastBefore.IsStartIn(selectedDate.AddDays(-1)))
                {
                    var firstNow = orderedNow.FirstOrDefault();
                    if (firstNow != null && firstNow.IsStartIn(selectedDate))
                    {
                        // A first sleep that starts exactly at midnight leaves no gap, so no wake
                        // is made.
                        if (firstNow.Start.TimeOfDay.IsGreatThanZero())
                        {
                            if (MaxWakeDurationCheck((DateTimeOffset)lastBefore.End, firstNow.Start, 12))
                            {
                                // The wake runs from the start of the selected date to the first
                                // sleep and takes that sleep's night flag.
                                result = new WakeDto(TimeZoneHelper.Date(selectedDate), firstNow.Start, firstNow.IsNight);
                            }
                        }
                    }
                }
            }
            return result;
        }

        private static IWake GetWakeTillMidnight(DateTime selectedDate, IReadOnlyList<ISleep> orderedNow, IReadOnlyList<ISleep> orderedNext)
        {
            IWake result = null;
            var lastNow = orderedNow.LastOrDefault();
            if (lastNow != null)
            {
                // A last sleep that crosses midnight already covers the boundary, so no trailing
                // wake is added.
                if (lastNow.End != null && lastNow.IsCrossingMidnight() == false)
                {
                    var firstNext = orderedNext.FirstOrDefault();
                    if (firstNext != null)
                    {
                        if (firstNext.Start.TimeOfDay.IsGreatOrEqualsThanZero())
                        {
                            if (MaxWakeDurationCheck((DateTimeOffset)lastNow.End, firstNext.Start, 12))
                            {
                                var time = TimeZoneHelper.Date(selectedDate.AddDays(1));
                                // This wake is always marked as night. It ends at the start of the
                                // following date.
                                result = new WakeDto((DateTimeOffset)lastNow.End, time, true);
                            }
                        }
                    }
                }
            }
            return result;
        }

        private static IWake GetWakeTillNow(IReadOnlyList<ISleep> orderedNow)
        {
            IWake result = null;
            var lastNow = orderedNow.LastOrDefault();
            if (lastNow != null)
            {
                if (lastNow.End != null)
                {
                    // Returns null when there are no sleeps or the last sleep is still open. The
                    // end time is trimmed to whole minutes.
                    result = new WakeDto((DateTimeOffset)lastNow.End, TimeZoneHelper.Now().TrimSeconds(), lastNow.IsNight);
                }
            }
            return result;
        }
    }
}
