/*
 * Stores planned sleeps per child and answers time-based questions about them; each query first
 * narrows to items whose ChildIdForSync equals the given child. Adds, updates and deletes each
 * record the "planning_sleeps" key with the sync and migration key helpers before the base class
 * handles the change, so the whole planned set is tracked under one key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BabySleepTracker.Infrastructure.Data.Converters.Sleep;
using BabySleepTracker.Infrastructure.Data.Repositories.Base;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Models.Db.Sleeps;
using BabySleepTracker.Models.Dto.Planning;

namespace BabySleepTracker.Infrastructure.Data.Repositories.Sleeps
{
    public sealed class PlanningSleepRepository : SqliteRepositoryBase<PlanningSleepDb, FutureSleepDto>, IPlanningSleepRepository
    {
        public bool HasSleepForDate(DateTimeOffset date, string childId)
        {
            // Only an exact match of Start with the given offset counts, so a sleep starting a
            // minute later on the same day gives false.
            return All(x => x.ChildIdForSync == childId).Any(x => x.Start == date);
        }

        public IReadOnlyList<FutureSleepDto> GetFutureSleeps(string childId)
        {
            var now = TimeZoneHelper.Now();
            // Strictly after the current time, so a sleep starting exactly now no longer counts as
            // future.
            return All(x => x.ChildIdForSync == childId).Where(x => x.Start > now).ToArray();
        }

        public FutureSleepDto GetNearestSleep(string childId)
        {
            // The earliest upcoming start wins; null when the child has no future sleeps.
            return GetFutureSleeps(childId).OrderBy(x => x.Start).FirstOrDefault();
        }

        public IReadOnlyList<FutureSleepDto> GetSleepWithNotifications(string childId)
        {
            return All(x => x.ChildIdForSync == childId && x.Notifications != string.Empty);
        }

        public PlanningSleepRepository(DbContextBase dbContext) : base(dbContext)
        {
        }

        public override FutureSleepDto ToDto(PlanningSleepDb db)
        {
            return FutureSleepConverter.ToDto(db);
        }

        public override PlanningSleepDb ToDb(FutureSleepDto dto)
        {
            return FutureSleepConverter.ToDb(dto);
        }

        protected override void OnAdd(PlanningSleepDb dbItem)
        {
            SyncKeysHelper.AddKey("planning_sleeps");
            MigrationDataKeysHelper.AddKey("planning_sleeps");
            base.OnAdd(dbItem);
        }

        protected override void OnUpdate(PlanningSleepDb dbItem)
        {
            SyncKeysHelper.AddKey("planning_sleeps");
            MigrationDataKeysHelper.AddKey("planning_sleeps");
            base.OnUpdate(dbItem);
        }

        protected override void OnDelete()
        {
            SyncKeysHelper.AddKey("planning_sleeps");
            MigrationDataKeysHelper.AddKey("planning_sleeps");
            base.OnDelete();
        }
    }
}
