/*
 * Lists event categories in their stored display order and maps rows to DTOs and back through
 * EventCategoryConverter for the older base repository.
 */
using BabySleepTracker.Data.Infrastructure.Converters.Events;
using BabySleepTracker.Data.Models.Db.Events;
using BabySleepTracker.Data.Models.Dto.Events;
using BabySleepTracker.Data.Repositories.Base;
using System.Collections.Generic;
using System.Linq;

namespace BabySleepTracker.Data.Repositories.Events;

/// <inheritdoc cref="IEventCategoryRepository"/>
public sealed class EventCategoryRepository(DbContextBase dbContext) : SqliteRepositoryBaseOld<EventCategoryDb,
    EventCategoryDto>(dbContext), IEventCategoryRepository
{
    /// <inheritdoc />
    public IReadOnlyCollection<EventCategoryDto> GetOrdered()
    {
        // Ordering by Order runs in the SQLite query, but Select with a method group maps rows in
        // memory; nothing executes until ToArray below, and ties in Order keep no fixed sequence.
        var result = DbContext.Connection.Table<EventCategoryDb>().OrderBy(x => x.Order).Select(ToDto);

        return result.ToArray();
    }

    /// <inheritdoc />
    public override EventCategoryDto ToDto(EventCategoryDb db)
    {
        return EventCategoryConverter.ToDto(db);
    }

    /// <inheritdoc />
    public override EventCategoryDb ToDb(EventCategoryDto dto)
    {
        return EventCategoryConverter.ToDb(dto);
    }
}
