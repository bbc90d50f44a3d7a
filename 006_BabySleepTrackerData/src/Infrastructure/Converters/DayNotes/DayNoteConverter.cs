/*
 * Copies day note fields one-to-one between the stored row and the app note, with no conversion.
 * Both methods must be edited together when a field is added.
 */
using BabySleepTracker.Data.Models.Db.DayNotes;
using BabySleepTracker.Data.Models.Dto.DayNotes;

namespace BabySleepTracker.Data.Infrastructure.Converters.DayNotes
{
    public static class DayNoteConverter
    {
        /// <summary>
        /// Date is copied as it is, with no time zone shift, unlike event dates.
        /// </summary>
        public static NoteDto ToDto(this DayNoteDb db)
        {
            return new NoteDto
            {
                DbId = db.DbId,
                Date = db.Date,
                Text = db.Text,
                ColorLight = db.ColorLight,
                ColorDark = db.ColorDark
            };
        }

        public static DayNoteDb ToDb(this NoteDto dto)
        {
            return new DayNoteDb
            {
                DbId = dto.DbId,
                Date = dto.Date,
                Text = dto.Text,
                ColorLight = dto.ColorLight,
                ColorDark = dto.ColorDark
            };
        }
    }
}
