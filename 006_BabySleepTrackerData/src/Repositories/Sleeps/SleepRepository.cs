/*
 * Queries a child's stored sleeps from the SQLite table and returns them as DTOs: the latest
 * unfinished sleep, the first and last sleep, the last used place, time ranges for overlap checks,
 * and the sleeps that belong to one day. GetOrderedSleepsForDate loads a three-day window around
 * the date. Depending on AppSettings.DayCalculation, it then either uses calendar days or splits
 * days at the first daytime sleep, falling back to fixed 06:00 and next-day 12:00 bounds when
 * those sleeps are missing. Query bounds pass through TimeZoneHelper.DateToUtc before they are
 * compared with stored start times, while the day filtering works on the converted DTOs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BabySleepTracker.Data.Infrastructure.Converters.Sleep;
using BabySleepTracker.Data.Infrastructure.Helpers;
using BabySleepTracker.Data.Infrastructure.Settings;
using BabySleepTracker.Data.Models;
using BabySleepTracker.Data.Models.Db.Sleeps;
using BabySleepTracker.Data.Models.Dto.Sleep;
using BabySleepTracker.Data.Models.Enums;
using BabySleepTracker.Data.Repositories.Base;

namespace BabySleepTracker.Data.Repositories.Sleeps
{
    public sealed class SleepRepository : SqliteRepositoryBaseOld<SleepItemDb, SleepDto>, ISleepRepository
    {
        /// <summary>
        /// Returns the newest sleep with no end time, optionally only among those started strictly
        /// before date; returns null when there is none.
        /// </summary>
        public SleepDto GetLastActiveSleep(int childId, DateTime? date = null)
        {
            var query = Table().Where(x => x.ChildId == childId && x.EndTime == null);
            if (date != null)
            {
                DateTime dateUtc = TimeZoneHelper.DateToUtc(date.Value);
                query = query.Where(x => x.StartTime < dateUtc);
            }

            SleepItemDb db = query.OrderByDescending(x => x.StartTime).FirstOrDefault();
            return db == null ? null : SleepConverter.ToDto(db);
        }

        /// <summary>
        /// Picks the newest sleep by start time whether or not it has ended; like GetFirstSleep, it
        /// returns null for a child with no sleeps.
        /// </summary>
        public SleepDto GetLastSleep(int childId)
        {
            SleepItemDb db = Table().Where(x => x.ChildId == childId)
                .OrderByDescending(x => x.StartTime).FirstOrDefault();
            return db == null ? null : SleepConverter.ToDto(db);
        }

        public SleepDto GetFirstSleep(int childId)
        {
            SleepItemDb db = Table().Where(x => x.ChildId == childId)
                .OrderBy(x => x.StartTime).FirstOrDefault();
            return db == null ? null : SleepConverter.ToDto(db);
        }

        public IReadOnlyList<SleepDto> GetOrderedSleepsForDate(int childId, DateTime date, bool checkLastDate = true)
        {
            // Returns an empty list when DateHelper.IsIntersected does not place date within the
            // full DateTime range.
            if (!DateHelper.IsIntersected(DateTime.MinValue, DateTime.MaxValue, date))
            {
                return Array.Empty<SleepDto>();
            }

            var dateForQuery = date.Date;

            // The window runs from midnight of the previous day to the last second of the next
            // day, e.g. for 10 March from 9 March 00:00 to 11 March 23:59:59. This makes the night
            // sleeps begun the evening before and the next day's first sleep available to the
            // day-splitting rules below.
            DateTime minUtc = TimeZoneHelper.DateToUtc(dateForQuery.Date.AddDays(-1));
            DateTime maxUtc = TimeZoneHelper.DateToUtc(dateForQuery.Date.AddDays(2).AddSeconds(-1));
            var sleepsOfDay = Table().Where(x =>
                    x.ChildId == childId && minUtc <= x.StartTime && x.StartTime <= maxUtc)
                .Select(ToDto)
                .OrderBy(x => x.StartTime).ToList();

            IEnumerable<SleepDto> sleeps;
            if (AppSettings.DayCalculation == DayCalculationEnum.MidnightToMidnight)
            {
                sleeps = ProcessFromMidnightToMidnight(dateForQuery, sleepsOfDay);
            }
            else
            {
                // In wake-up mode the day starts at the earliest daytime (non-night) sleep on the
                // date and ends at the earliest daytime sleep of the next day; sleepsOfDay is
                // ordered, so FirstOrDefault picks the earliest.
                SleepDto firstSleep = sleepsOfDay.FirstOrDefault(x => x.StartTime.Date == dateForQuery.Date && !x.IsNight);
                var nextDate = dateForQuery.AddDays(1);
                SleepDto nextDateFirstSleep = sleepsOfDay.FirstOrDefault(x =>
                    x.StartTime.Date == nextDate.Date && !x.IsNight);
                if (firstSleep != null && nextDateFirstSleep != null)
                {
                    sleeps = ProcessFromDayByDay1(firstSleep, nextDateFirstSleep, sleepsOfDay);
                }
                else if (nextDateFirstSleep != null)
                {
                    sleeps = ProcessFromDayByDay2(dateForQuery, nextDateFirstSleep, sleepsOfDay);
                }
                else if (firstSleep != null)
                {
                    sleeps = ProcessFromDayByDay3(dateForQuery, firstSleep, sleepsOfDay);
                }
                else
                {
                    // With neither boundary sleep known, the previous day is computed once;
                    // passing false keeps that call from going further back.
                    var yesterdaySleeps = checkLastDate
                        ? GetOrderedSleepsForDate(childId, dateForQuery.AddDays(-1), false)
                        : Array.Empty<SleepDto>();
                    DateTime subDate = date.Date.Add(TimeSpan.FromHours(6));
                    // Before 06:00 today, while the previous day still has an unfinished night
                    // sleep, today has not begun yet, so the previous day's list is returned in
                    // its place.
                    if (NodaTimeHelper.IsToday(dateForQuery) && NodaTimeHelper.Now <= subDate &&
                        yesterdaySleeps.LastOrDefault(x => x.IsNight && x.EndTime == null) != null)
                    {
                        sleeps = yesterdaySleeps;
                    }
                    else
                    {
                        // Otherwise sleeps already assigned to the previous day are removed, so a
                        // night sleep is not counted on both days.
                        var yesterdaySleepIds = yesterdaySleeps.Select(x => x.DbId);
                        sleeps = ProcessFromDayByDay4(dateForQuery, sleepsOfDay)
                            .Where(x => !yesterdaySleepIds.Contains(x.DbId));
                    }
                }
            }

            // Branches may yield different orders, so the result is sorted by start time once
            // here.
            return sleeps.OrderBy(x => x.StartTime).ToArray();
        }

        public IReadOnlyList<SleepDto> GetAllSleepsBetweenTodayAndTomorrow(DateTime date, int childId)
        {
            // For a date with no time part this covers midnight of date through the last second of
            // the following day, ordered by start time.
            DateTime minUtc = TimeZoneHelper.DateToUtc(date.Date);
            DateTime maxUtc = TimeZoneHelper.DateToUtc(date.AddDays(2).AddSeconds(-1));
            return Table().Where(x =>
                    x.ChildId == childId && minUtc <= x.StartTime && x.StartTime <= maxUtc)
                .Select(ToDto)
                .OrderBy(x => x.StartTime).ToList();
        }

        public int? GetLastSleepPlace(int childId)
        {
            // Only sleeps with a place set are considered, so the newest place is returned even if
            // later sleeps have none; null when no sleep has one.
            return Table().Where(x => x.ChildId == childId && x.Place != null)
                .OrderByDescending(x => x.StartTime).FirstOrDefault()?.Place;
        }

        public void ClearSleepPlace(int placeId)
        {
            // Both place slots are cleared in separate passes, and each changed row goes back
            // through a DTO to AddOrUpdate; the second query runs only after the first pass has
            // saved its rows.
            SleepItemDb[] sleepPlaces = Table().Where(x => x.Place != null && x.Place == placeId).ToArray();
            foreach (SleepItemDb db in sleepPlaces)
            {
                db.Place = null;
                AddOrUpdate(SleepConverter.ToDto(db));
            }

            SleepItemDb[] sleepSecondPlaces = Table().Where(x => x.PlaceSecond != null && x.PlaceSecond == placeId).ToArray();
            foreach (SleepItemDb db in sleepSecondPlaces)
            {
                db.PlaceSecond = null;
                AddOrUpdate(SleepConverter.ToDto(db));
            }
        }

        public DateTime GetFirstSleepStartDate()
        {
            // An empty table yields today; otherwise the earliest start across every child's
            // sleeps is returned, with no child filter.
            if (!Table().Any())
            {
                return NodaTimeHelper.Today;
            }

            return Table().Min(x => x.StartTime);
        }

        public IReadOnlyCollection<DateRange> GetDateRangesForPeriod(DateTime start, DateTime end, int childId, int sleepForExclude)
        {
            DateTime startUtc = TimeZoneHelper.DateToUtc(start);
            DateTime endUtc = TimeZoneHelper.DateToUtc(end);
            // The sleep whose id is sleepForExclude is left out, an unfinished sleep's range ends
            // at NodaTimeHelper.Now, and ranges come newest first.
            var sleeps = Table()
                .Where(x => x.ChildId == childId && x.Id != sleepForExclude &&
                            startUtc <= x.StartTime && x.StartTime <= endUtc)
                .OrderByDescending(x => x.StartTime).Select(ToDto).Select(x =>
                    new DateRange(x.StartTime, x.EndTime ?? NodaTimeHelper.Now)).ToArray();
            return sleeps;
        }

        public SleepRepository(DbContextBase dbContext) : base(dbContext)
        {
        }

        public override SleepDto ToDto(SleepItemDb db)
        {
            return SleepConverter.ToDto(db);
        }

        public override SleepItemDb ToDb(SleepDto dto)
        {
            return SleepConverter.ToDb(dto);
        }

        #region Private

        /// <summary>
        /// Keeps every sleep that starts on date, plus night sleeps that started the day before and
        /// ended on date or, if still running, have NodaTimeHelper.Now on date. For 10 March, a
        /// night from 9 March 21:00 to 10 March 07:00 is kept, a nap on 9 March is not, and
        /// anything starting on 11 March is skipped.
        /// </summary>
        private IEnumerable<SleepDto> ProcessFromMidnightToMidnight(DateTime date, IEnumerable<SleepDto> orderedSleeps)
        {
            var yesterday = date.Date.AddDays(-1);
            var result = new List<SleepDto>();
            foreach (SleepDto sleep in orderedSleeps)
            {
                if (sleep.StartTime.Date == date.Date)
                {
                    result.Add(sleep);
                    continue;
                }

                if (!sleep.IsNight || sleep.StartTime.Date != yesterday.Date)
                {
                    continue;
                }

                if ((sleep.EndTime ?? NodaTimeHelper.Now).Date == date.Date)
                {
                    result.Add(sleep);
                }
            }

            return result;
        }

        /// <summary>
        /// Half-open range: sleeps from the first daytime sleep up to, but not including, the next
        /// day's first daytime sleep, which opens the next day.
        /// </summary>
        private static IEnumerable<SleepDto> ProcessFromDayByDay1(SleepDto firstSleep, SleepDto nextDateFirstSleep,
            List<SleepDto> sleeps)
        {
            DateTime currentDayStart = firstSleep.StartTime;
            DateTime nextDayStart = nextDateFirstSleep.StartTime;
            return sleeps.FindAll(x => currentDayStart <= x.StartTime && x.StartTime < nextDayStart);
        }

        /// <summary>
        /// With no daytime sleep on date, the day is taken to start at 06:00 of date.
        /// </summary>
        private static IEnumerable<SleepDto> ProcessFromDayByDay2(DateTime date, SleepDto nextDateFirstSleep,
            List<SleepDto> sleeps)
        {
            DateTime currentDayStart = date.Date.Add(TimeSpan.FromHours(6));
            DateTime nextDayStart = nextDateFirstSleep.StartTime;
            return sleeps.FindAll(x => currentDayStart <= x.StartTime && x.StartTime < nextDayStart);
        }

        /// <summary>
        /// Used when only the date's first daytime sleep is known: the day opens at that sleep, and
        /// the search for its closing night sleep reaches 12:00 of the next day.
        /// </summary>
        private IEnumerable<SleepDto> ProcessFromDayByDay3(DateTime date, SleepDto firstSleep,
            IReadOnlyList<SleepDto> sleeps)
        {
            var result = new List<SleepDto>();
            var nextDate = date.AddDays(1);
            DateTime dayStart = firstSleep.StartTime;
            DateTime dayEnd = nextDate.Date.Add(TimeSpan.FromHours(12));
            for (int i = 0; i < sleeps.Count; i++)
            {
                SleepDto sleep = sleeps[i];
                bool isStartAfterDayStart = sleep.StartTime >= dayStart;
                bool isNeedToAdd = false;
                // Daytime sleeps count only if they start on date at or after the first daytime
                // sleep; night sleeps starting in that span are always included.
                if (!sleep.IsNight)
                {
                    isNeedToAdd = sleep.StartTime.Date == date.Date && isStartAfterDayStart;
                }
                else if (sleep.StartTime.Date == date.Date && isStartAfterDayStart)
                {
                    isNeedToAdd = true;
                }
                else if (sleep.StartTime.Date == nextDate.Date &&
                         DateHelper.IsIntersected(dayStart, dayEnd, sleep.StartTime) && sleep.EndTime == null ||
                         sleep.EndTime != null && (sleep.EndTime ?? NodaTimeHelper.Now).Date == nextDate.Date)
                {
                    // Such a night sleep is taken if it is first in the list or follows a daytime
                    // sleep. After a night sleep, it is taken only when TimeSpanHelper.GetDuration
                    // from that sleep's end (Now if still running) to this start is under 10
                    // hours.
                    if (i > 0)
                    {
                        SleepDto prevSleep = sleeps[i - 1];
                        if (!prevSleep.IsNight)
                        {
                            isNeedToAdd = true;
                        }
                        else if (TimeSpanHelper.GetDuration(prevSleep.EndTime ?? NodaTimeHelper.Now, sleep.StartTime).TotalHours < 10)
                        {
                            isNeedToAdd = true;
                        }
                    }
                    else
                    {
                        isNeedToAdd = true;
                    }
                }

                if (isNeedToAdd)
                {
                    result.Add(sleep);
                }
            }

            return result;
        }

        /// <summary>
        /// Fallback when neither the date nor the next day has a daytime sleep: only sleeps from
        /// 06:00 of date count. Night sleeps are tested with IsIntersected against the span up to
        /// 12:00 of the next day, and daytime sleeps must start on date.
        /// </summary>
        private IEnumerable<SleepDto> ProcessFromDayByDay4(DateTime date, IEnumerable<SleepDto> sleeps)
        {
            var result = new List<SleepDto>();
            DateTime currentDayStart = date.Date.Add(TimeSpan.FromHours(6));
            DateTime nextDayEnd = date.AddDays(1).Add(TimeSpan.FromHours(12));
            foreach (SleepDto sleep in sleeps.Where(x => x.StartTime >= currentDayStart))
            {
                bool isNeedToAdd = sleep.IsNight
                    ? DateHelper.IsIntersected(currentDayStart, nextDayEnd, sleep.StartTime)
                    : sleep.StartTime.Date == currentDayStart.Date;

                if (isNeedToAdd)
                {
                    result.Add(sleep);
                }
            }

            return result;
        }

        #endregion
    }
}
