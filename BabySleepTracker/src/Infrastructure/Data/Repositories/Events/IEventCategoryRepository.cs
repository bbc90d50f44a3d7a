/*
 * Event categories use the older repository base, adding an ordered read and the largest order
 * value.
 */
using System.Collections.Generic;
using BabySleepTracker.Infrastructure.Data.Repositories.Base;
using BabySleepTracker.Models.Db.Events;
using BabySleepTracker.Models.Dto.Events;

namespace BabySleepTracker.Infrastructure.Data.Repositories.Events
{
    public interface IEventCategoryRepository : ISqliteRepositoryBaseOld<EventCategoryDb, EventCategoryDto>
    {
        IReadOnlyCollection<EventCategoryDto> GetOrdered();

        /// <summary>
        /// Returns a nullable int, so callers must handle a null result.
        /// </summary>
        int? GetMaxOrder();
    }
}
