/*
 * Keeps planned sleeps for each child in the local database and returns those still ahead; rows
 * are converted in both directions through PlanningSleepConverter.
 */
using System.Collections.Generic;
using System.Linq;
using BabySleepTracker.Data.Infrastructure.Converters.Sleep;
using BabySleepTracker.Data.Infrastructure.Helpers;
using BabySleepTracker.Data.Models.Db.Sleeps;
using BabySleepTracker.Data.Models.Dto.Planning;
using BabySleepTracker.Data.Repositories.Base;

namespace BabySleepTracker.Data.Repositories.Planning;

/// <inheritdoc cref="IPlanningSleepRepository"/>
public sealed class PlanningSleepRepository(DbContextBase dbContext) : SqliteRepositoryBase<
    PlanningSleepDb, PlanningSleepDto>(dbContext), IPlanningSleepRepository
{
    /// <inheritdoc />
    public IReadOnlyCollection<PlanningSleepDto> GetFutureSleeps(int childId)
    {
        // The child filter goes through the base All, the time test runs on the converted results,
        // and a sleep starting exactly now counts as past.
        return All(x => x.ChildId == childId).Where(x => x.Start > NodaTimeHelper.Now).ToArray();
    }

    /// <inheritdoc />
    public override PlanningSleepDto ToDto(PlanningSleepDb db)
    {
        return PlanningSleepConverter.ToDto(db);
    }

    /// <inheritdoc />
    public override PlanningSleepDb ToDb(PlanningSleepDto dto)
    {
        return PlanningSleepConverter.ToDb(dto);
    }
}
