/*
 * Reads and updates release notes stored in the local database. GetAllowedNotes picks the notes
 * meant for the current platform and language, MarkAsOld closes one note by its id and saves it
 * back, and both overrides map rows to DTOs and back through ReleaseNoteConverter.
 */
using BabySleepTracker.Data.Infrastructure.Converters.ReleaseNotes;
using BabySleepTracker.Data.Models.Db.ReleaseNotes;
using BabySleepTracker.Data.Models.Dto.ReleaseNotes;
using BabySleepTracker.Data.Repositories.Base;
using System.Collections.Generic;

namespace BabySleepTracker.Data.Repositories.ReleaseNotes;

/// <inheritdoc cref="IReleaseNotesRepository"/>
public sealed class ReleaseNotesRepository(DbContextBase dbContext) : SqliteRepositoryBase<ReleaseNoteDb,
    ReleaseNoteDto>(dbContext), IReleaseNotesRepository
{
    /// <inheritdoc />
    public IReadOnlyCollection<ReleaseNoteDto> GetAllowedNotes(string selectedLanguage, string platform)
    {
        // The platform must be listed; the language then passes when it is allowed or simply not
        // forbidden, so a language in neither list is shown.
        return All(x => x.AllowedPlatforms.Contains(platform)
                        && (x.AllowedCultures.Contains(selectedLanguage)
                            || !x.ForbiddenCultures.Contains(selectedLanguage)));
    }

    /// <inheritdoc />
    public void MarkAsOld(int dbId)
    {
        var item = Find(dbId);
        if (item != null)
        {
            item.IsClosed = true;
            AddOrUpdate(item);
        }
    }

    /// <inheritdoc />
    public override ReleaseNoteDto ToDto(ReleaseNoteDb db)
    {
        return ReleaseNoteConverter.ToDto(db);
    }

    /// <inheritdoc />
    public override ReleaseNoteDb ToDb(ReleaseNoteDto dto)
    {
        return ReleaseNoteConverter.ToDb(dto);
    }
}
