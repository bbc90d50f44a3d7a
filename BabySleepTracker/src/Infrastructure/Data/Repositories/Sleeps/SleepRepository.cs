/*
 * Queries and edits recorded sleeps per child, working on the raw table and converting rows to
 * SleepDto through SleepConverter. Stored start times are in UTC, so local bounds are converted
 * with TimeZoneHelper before comparing. Adds and updates record a sync key derived from the
 * sleep's StartTime with both the sync and migration key helpers, so changes are grouped by that
 * derived key rather than under one fixed key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BabySleepTracker.Infrastructure.Data.Converters.Sleep;
using BabySleepTracker.Infrastructure.Data.Repositories.Base;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Models.Common;
using BabySleepTracker.Models.Db.DataSync;
using BabySleepTracker.Models.Db.Sleeps;
using BabySleepTracker.Models.Dto.Sleep;

namespace BabySleepTracker.Infrastructure.Data.Repositories.Sleeps
{
    public sealed class SleepRepository : SqliteRepositoryBaseOld<SleepItemDb, SleepDto>, ISleepRepository
    {
        public SleepDto GetLastActiveSleep(string childId, DateTime? date = null)
        {
            // A null EndTime marks a sleep that is still in progress.
            var item = Table().Where(x => x.ChildIdForSync == childId && x.EndTime == null);
            if (date.HasValue)
            {
                // Only sleeps that started strictly before the given local date are considered; it
                // is converted to UTC to match the stored StartTime.
                var dateUtc = TimeZoneHelper.FromLocalToUtc(date.Value);
                item = item.Where(x => x.StartTime < dateUtc);
            }
            // Newest start first, so the most recent open sleep is returned, or null if none
            // matches.
            item = item.OrderByDescending(x => x.StartTime);
            return item.FirstOrDefault() is SleepItemDb db ? SleepConverter.ToDto(db) : null;
        }

        public SleepDto GetLastSleep(string childId)
        {
            var item = Table().Where(x => x.ChildIdForSync == childId).OrderByDescending(x => x.StartTime).FirstOrDefault();
            return item is null ? null : SleepConverter.ToDto(item);
        }

        public bool IsLastSleep(string childId, int sleepId)
        {
            var item = Table().Where(x => x.ChildIdForSync == childId).OrderByDescending(x => x.StartTime).FirstOrDefault();
            // Also true when the child has no sleeps at all; otherwise true only when the newest
            // sleep's DbId equals sleepId, e.g. a newest DbId of 7 gives true for 7 and false for
            // 5.
            return item is null || item.DbId == sleepId;
        }

        public SleepDto GetFirstSleep(string childId)
        {
            var item = Table().Where(x => x.ChildIdForSync == childId).OrderBy(x => x.StartTime).FirstOrDefault();
            return item is null ? null : SleepConverter.ToDto(item);
        }

        public string GetLastSleepPlace(string childId)
        {
            var place = string.Empty;
            // Rows with null Places are skipped here, but the newest remaining one may still
            // convert to an empty list, which leaves the result as the empty string.
            var item = Table().Where(x => x.ChildIdForSync == childId && x.Places != null).OrderByDescending(x => x.StartTime).FirstOrDefault();
            if (item != null)
            {
                var dto = SleepConverter.ToDto(item);
                if (dto.Places.Any())
                {
                    place = dto.Places[0];
                }
            }
            // Falls back to the empty string if the first list entry is null.
            return place ?? string.Empty;
        }

        public void ClearSleepPlace(string placeId)
        {
            // Matches are found on the stored Places value; each converted DTO then drops the id
            // from its list, and all of them are written back in one AddOrUpdate call.
            var dtos = Table().Where(x => x.Places != null && x.Places.Contains(placeId))
                              .Select(x => SleepConverter.ToDto(x))
                              .ToArray();
            foreach (var sleepDto in dtos)
            {
                sleepDto.Places.Remove(placeId);
            }
            AddOrUpdate(dtos);
        }

        public DateTime GetFirstSleepStartDate()
        {
            // Looks across every child's sleeps; an empty table yields today instead of letting
            // Min throw.
            return Table().Any() ? Table().Min(x => x.StartTime) : NodaTimeHelper.Today;
        }

        public IReadOnlyCollection<DateOffsetRange> GetDateRangesForPeriod(string childId, DateTime start, DateTime end, int sleepForExclude)
        {
            var startUtc = TimeZoneHelper.FromLocalToUtc(start);
            var endUtc = TimeZoneHelper.FromLocalToUtc(end);

            // Both bounds are inclusive on StartTime, the sleep whose Id equals sleepForExclude is
            // left out, and results come newest first.
            var dtos = Table().Where(x => x.ChildIdForSync == childId && x.Id != sleepForExclude && startUtc <= x.StartTime && x.StartTime <= endUtc)
                             .OrderByDescending(x => x.StartTime)
                             .Select(ToDto)
                             .ToArray();
            // A sleep with no End is treated as running up to the current time.
            return dtos.Select(x => new DateOffsetRange(start: x.Start, end: x.End ?? TimeZoneHelper.Now()))
                       .ToArray();
        }

        public IReadOnlyList<DateTime> GetMonthsWithData()
        {
            var list = new List<DateTime>();

            // Both lookups are null together only when the table is empty, which gives an empty
            // list.
            var minItem = Table().OrderBy(x => x.StartTime).FirstOrDefault();
            var maxItem = Table().OrderByDescending(x => x.StartTime).FirstOrDefault();

            if (minItem != null && maxItem != null)
            {
                // Walks month by month from the first day of the earliest start's month up to the
                // latest start's month inclusive: a first sleep on the 20th of November and a last
                // on the 5th of the following January give three entries, the first of November,
                // December and January.
                for (var date = new DateTime(minItem.StartTime.Year, minItem.StartTime.Month, 1);
                     DateHelper.IsLessOrEqualsByYearAndMonth(date, maxItem.StartTime);
                     date = date.AddMonths(1))
                {
                    list.Add(date);
                }
            }

            return list;
        }

        public IReadOnlyList<SleepDto> GetSleepWithNotifications(string childId)
        {
            // Returns the child's sleeps whose Notifications value is anything other than the
            // empty string.
            return All(x => x.ChildIdForSync == childId && x.Notifications != string.Empty);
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

        protected override void OnAdd(SleepItemDb dbItem)
        {
            SyncKeysHelper.AddKey(DataSyncKeys.GetSleepsKey(dbItem.StartTime));
            MigrationDataKeysHelper.AddKey(DataSyncKeys.GetSleepsKey(dbItem.StartTime));
            base.OnAdd(dbItem);
        }

        protected override void OnUpdate(SleepItemDb dbItem)
        {
            SyncKeysHelper.AddKey(DataSyncKeys.GetSleepsKey(dbItem.StartTime));
            MigrationDataKeysHelper.AddKey(DataSyncKeys.GetSleepsKey(dbItem.StartTime));
            base.OnUpdate(dbItem);
        }

        private IEnumerable<SleepDto> ProcessFromMidnightToMidnight(DateTime date, IEnumerable<SleepDto> orderedSleeps)
        {
            var list = new List<SleepDto>();

            return list;
        }

        private static IEnumerable<SleepDto> ProcessFromDayByDay1(SleepDto firstSleep, SleepDto nextDateFirstSleep, List<SleepDto> sleeps)
        {
            var list = new List<SleepDto>();

            return list;
        }

        private static IEnumerable<SleepDto> ProcessFromDayByDay2(DateTime date, SleepDto nextDateFirstSleep, List<SleepDto> sleeps)
        {
            var list = new List<SleepDto>();

            return list;
        }

        private IEnumerable<SleepDto> ProcessFromDayByDay3(DateTime date, SleepDto firstSleep, IReadOnlyList<SleepDto> sleeps)
        {
            var list = new List<SleepDto>();

            return list;
        }

        private IEnumerable<SleepDto> ProcessFromDayByDay4(DateTime date, IEnumerable<SleepDto> sleeps)
        {
            var list = new List<SleepDto>();

            return list;
        }
    }
}
