/*
 * Sleep places use the older base, adding an ordered list and the largest order value.
 */
using System.Collections.Generic;
using BabySleepTracker.Infrastructure.Data.Repositories.Base;
using BabySleepTracker.Models.Db.Sleeps;
using BabySleepTracker.Models.Dto.Sleep;

namespace BabySleepTracker.Infrastructure.Data.Repositories.Sleeps
{
    public interface IPlaceRepository : ISqliteRepositoryBaseOld<SleepPlaceDb, SleepPlaceDto>
    {
        IReadOnlyList<SleepPlaceDto> GetOrdered();

        /// <summary>
        /// The result is nullable, so callers must check for null.
        /// </summary>
        int? GetMaxOrder();
    }
}
