/*
 * Copies each field of a day note one to one between the database record DayNoteDb and the API
 * model DayNoteApi, as extension methods.
 */
using BabySleepTracker.Models.Api.Notes;
using BabySleepTracker.Models.Db.DayNotes;

namespace BabySleepTracker.Infrastructure.Rest.Infrastructure.Converters
{
    public static class NoteConverter
    {
        public static DayNoteApi ToApi(this DayNoteDb db)
        {
            return new DayNoteApi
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
        /// Builds a new DayNoteDb, setting its DbId from the API's DbId. No field is validated or
        /// altered on the way.
        /// </summary>
        public static DayNoteDb ToDb(this DayNoteApi api)
        {
            return new DayNoteDb
            {
                DbId = api.DbId,
                SyncId = api.SyncId,
                Date = api.Date,
                Text = api.Text,
                ColorLight = api.ColorLight,
                ColorDark = api.ColorDark
            };
        }
    }
}
