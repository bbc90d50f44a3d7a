/*
 * Sleep tags use the older base, adding an ordered list and the largest order value.
 */
using System.Collections.Generic;
using BabySleepTracker.Infrastructure.Data.Repositories.Base;
using BabySleepTracker.Models.Db.Sleeps;
using BabySleepTracker.Models.Dto.Sleep;

namespace BabySleepTracker.Infrastructure.Data.Repositories.Sleeps
{
    public interface ITagRepository : ISqliteRepositoryBaseOld<SleepTagDb, SleepTagDto>
    {
        IReadOnlyList<SleepTagDto> GetOrdered();

        /// <summary>
        /// Nullable, so callers must handle a null result.
        /// </summary>
        int? GetMaxOrder();
    }
}
