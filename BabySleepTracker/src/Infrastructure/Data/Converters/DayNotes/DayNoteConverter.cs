/*
 * Copies day notes between database and DTO form field for field, using the same names in both
 * directions, including DbId.
 */
using BabySleepTracker.Models.Db.DayNotes;
using BabySleepTracker.Models.Dto.DayNotes;

namespace BabySleepTracker.Infrastructure.Data.Converters.DayNotes;

public static class DayNoteConverter
{
    public static NoteDto ToDto(this DayNoteDb db)
    {
        return new NoteDto
        {
            DbId = db.DbId,
            SyncId = db.SyncId,
            Date = db.Date,
            Text = db.Text,
            ColorLight = db.ColorLight,
            ColorDark = db.ColorDark
        };
    }

    /// <summary>
    /// Text and both colour strings are copied without any checks or trimming.
    /// </summary>
    public static DayNoteDb ToDb(this NoteDto dto)
    {
        return new DayNoteDb
        {
            DbId = dto.DbId,
            SyncId = dto.SyncId,
            Date = dto.Date,
            Text = dto.Text,
            ColorLight = dto.ColorLight,
            ColorDark = dto.ColorDark
        };
    }
}
