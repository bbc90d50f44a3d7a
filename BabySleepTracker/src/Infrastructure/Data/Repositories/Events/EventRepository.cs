/*
 * Stores sleep and feeding events per child in SQLite and answers three queries. It finds a
 * child's latest event, lists the time ranges of a child's events within a period, and lists every
 * month from the oldest to the newest stored event. Adds and updates record a key computed from
 * the event's start date with the sync and migration key helpers. This class adds no key on
 * delete.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using BabySleepTracker.Infrastructure.Data.Converters.Events;
using BabySleepTracker.Infrastructure.Data.Repositories.Base;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Models.Common;
using BabySleepTracker.Models.Db.DataSync;
using BabySleepTracker.Models.Db.Events;
using BabySleepTracker.Models.Dto.Events;
using BabySleepTracker.Models.Extensions;

namespace BabySleepTracker.Infrastructure.Data.Repositories.Events
{
    public sealed class EventRepository : SqliteRepositoryBaseOld<SleepFoodDb, EventDto>, IEventRepository
    {
        #region Public methods

        /// <summary>
        /// Picks the event with the latest StartDate for this child; returns null when the child
        /// has no events.
        /// </summary>
        public EventDto? GetLastEvent(string childId)
        {
            SleepFoodDb db = Table().Where(x => x.ChildIdForSync == childId)
                                    .OrderByDescending(x => x.StartDate)
                                    .FirstOrDefault();

            if (db == null)
                return null;

            return EventConverter.ToDto(db);
        }

        /// <summary>
        /// Both bounds are converted from local time to UTC before they are compared with
        /// StartDate. Both bounds are inclusive, and only an event's start has to fall inside the
        /// period. The event whose Id equals eventForExclude is left out. Ranges come newest first
        /// and run from Start to EndOrStart().
        /// </summary>
        public IReadOnlyCollection<DateOffsetRange> GetDateRangesForPeriod(string childId, DateTime start, DateTime end, int eventForExclude)
        {
            DateTime startUtc = start.FromLocalToUtc();
            DateTime endUtc = end.FromLocalToUtc();

            return Table().Where(x => x.ChildIdForSync == childId
                                      && x.Id != eventForExclude
                                      && startUtc <= x.StartDate
                                      && x.StartDate <= endUtc)
                          .OrderByDescending(x => x.StartDate)
                          .Select(ToDto)
                          .Select(x => new DateOffsetRange(x.Start, x.EndOrStart()))
                          .ToArray();
        }

        /// <summary>
        /// Covers every child's events. For an oldest start of 15 March and a newest of 2 June in
        /// the same year, it yields 1 March, 1 April, 1 May and 1 June. An empty table gives an
        /// empty list.
        /// </summary>
        public IReadOnlyList<DateTime> GetMonthsWithData()
        {
            var months = new List<DateTime>();

            SleepFoodDb oldestDb = Table().OrderBy(x => x.StartDate)
                                          .FirstOrDefault();

            SleepFoodDb youngestDb = Table().OrderByDescending(x => x.StartDate)
                                            .FirstOrDefault();

            if (oldestDb != null && youngestDb != null)
            {
                // Starting on day 1 keeps AddMonths from clamping, so each step lands on the first
                // of the next month.
                var oldestDate = new DateTime(oldestDb.StartDate.Year, oldestDb.StartDate.Month, 1);
                DateTime youngestDate = youngestDb.StartDate;

                // Compares by year and month only, so 1 June still passes against a newest date of
                // 2 June. The loop also continues across year ends.
                for (DateTime date = oldestDate; date.IsLessOrEqualsByYearAndMonth(youngestDate); date = date.AddMonths(1))
                {
                    months.Add(date);
                }
            }

            return months;
        }

        #endregion

        #region Constructor

        public EventRepository(DbContextBase dbContext) : base(dbContext) { }

        #endregion

        #region Abstract

        public override EventDto ToDto(SleepFoodDb db) => EventConverter.ToDto(db);

        public override SleepFoodDb ToDb(EventDto dto) => EventConverter.ToDb(dto);

        #endregion

        #region Overrides

        protected override void OnAdd(SleepFoodDb dbItem)
        {
            // The key depends on the start date, so each add marks the key for that date's events.
            SyncKeysHelper.AddKey(DataSyncKeys.GetEventsKey(dbItem.StartDate));
            MigrationDataKeysHelper.AddKey(DataSyncKeys.GetEventsKey(dbItem.StartDate));

            base.OnAdd(dbItem);
        }

        protected override void OnUpdate(SleepFoodDb dbItem)
        {
            // Uses the start date in the updated row. An update that moves an event to another
            // date adds only the key for the new date here.
            SyncKeysHelper.AddKey(DataSyncKeys.GetEventsKey(dbItem.StartDate));
            MigrationDataKeysHelper.AddKey(DataSyncKeys.GetEventsKey(dbItem.StartDate));

            base.OnUpdate(dbItem);
        }

        #endregion
    }
}
