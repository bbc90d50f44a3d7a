/*
 * Planned sleeps use the newer repository base, mapped to FutureSleepDto. Queries are scoped by
 * child id: whether a date already has a sleep, all future sleeps, the nearest one and those with
 * notifications.
 */
using System;
using System.Collections.Generic;
using BabySleepTracker.Infrastructure.Data.Repositories.Base;
using BabySleepTracker.Models.Db.Sleeps;
using BabySleepTracker.Models.Dto.Planning;

namespace BabySleepTracker.Infrastructure.Data.Repositories.Sleeps
{
    public interface IPlanningSleepRepository : ISqliteRepositoryBase<PlanningSleepDb, FutureSleepDto>
    {
        /// <summary>
        /// The date is a DateTimeOffset, so the caller's offset travels with it.
        /// </summary>
        bool HasSleepForDate(DateTimeOffset date, string childId);

        IReadOnlyList<FutureSleepDto> GetFutureSleeps(string childId);

        FutureSleepDto GetNearestSleep(string childId);

        IReadOnlyList<FutureSleepDto> GetSleepWithNotifications(string childId);
    }
}
