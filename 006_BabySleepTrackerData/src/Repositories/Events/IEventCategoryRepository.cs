/*
 * Event category storage contract on the older generic base. It adds a read of all categories as
 * DTOs in a set order.
 */
using System.Collections.Generic;
using BabySleepTracker.Data.Models.Db.Events;
using BabySleepTracker.Data.Models.Dto.Events;
using BabySleepTracker.Data.Repositories.Base;

namespace BabySleepTracker.Data.Repositories.Events
{
    public interface IEventCategoryRepository : ISqliteRepositoryBaseOld<EventCategoryDb, EventCategoryDto>
    {
        IReadOnlyCollection<EventCategoryDto> GetOrdered();
    }
}
