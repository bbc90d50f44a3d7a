/*
 * Release note storage contract on the newer generic base. It filters notes by language and
 * platform strings and marks a single note old by its database id.
 */
using System.Collections.Generic;
using BabySleepTracker.Data.Models.Db.ReleaseNotes;
using BabySleepTracker.Data.Models.Dto.ReleaseNotes;
using BabySleepTracker.Data.Repositories.Base;

namespace BabySleepTracker.Data.Repositories.ReleaseNotes
{
    public interface IReleaseNotesRepository : ISqliteRepositoryBase<ReleaseNoteDb, ReleaseNoteDto>
    {
        IReadOnlyCollection<ReleaseNoteDto> GetAllowedNotes(string selectedLanguage, string platform);

        void MarkAsOld(int dbId);
    }
}
