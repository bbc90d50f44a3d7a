/*
 * Stores day notes through the shared base repository, supplying only the mapping: both overrides
 * pass straight to DayNoteConverter, so any change in how a note is stored or read belongs in that
 * converter.
 */
using BabySleepTracker.Data.Infrastructure.Converters.DayNotes;
using BabySleepTracker.Data.Models.Db.DayNotes;
using BabySleepTracker.Data.Models.Dto.DayNotes;
using BabySleepTracker.Data.Repositories.Base;

namespace BabySleepTracker.Data.Repositories.DayNotes;

/// <inheritdoc cref="INoteRepository"/>
public sealed class NoteRepository(DbContextBase dbContext) : SqliteRepositoryBase<DayNoteDb,
    NoteDto>(dbContext), INoteRepository
{
    /// <inheritdoc />
    public override NoteDto ToDto(DayNoteDb db)
    {
        return DayNoteConverter.ToDto(db);
    }

    /// <inheritdoc />
    public override DayNoteDb ToDb(NoteDto dto)
    {
        return DayNoteConverter.ToDb(dto);
    }
}
