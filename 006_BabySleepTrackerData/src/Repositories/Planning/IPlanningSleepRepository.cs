/*
 * Planned sleep storage contract on the newer generic base, pairing PlanningSleepDb with
 * PlanningSleepDto and adding a per-child read of future sleeps.
 */
using System.Collections.Generic;
using BabySleepTracker.Data.Models.Db.Sleeps;
using BabySleepTracker.Data.Models.Dto.Planning;
using BabySleepTracker.Data.Repositories.Base;

namespace BabySleepTracker.Data.Repositories.Planning
{
    public interface IPlanningSleepRepository : ISqliteRepositoryBase<PlanningSleepDb, PlanningSleepDto>
    {
        IReadOnlyCollection<PlanningSleepDto> GetFutureSleeps(int childId);
    }
}
