using BabySleepTracker.Infrastructure.Data.Repositories.Base;
using BabySleepTracker.Models.Db.DayNotes;
using BabySleepTracker.Models.Dto.DayNotes;

namespace BabySleepTracker.Infrastructure.Data.Repositories.DayNotes
{
    /// <summary>
    /// Day notes, one per date.
    /// </summary>
    public interface INoteRepository : ISqliteRepositoryBase<DayNoteDb, NoteDto>
    {
    }
}
