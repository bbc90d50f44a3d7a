/*
 * Maps a note attached to one calendar day to the DayNotes table, with its text, a colour for the
 * light theme and one for the dark theme, and an obsolete nullable status.
 */
using BabySleepTracker.Data.Infrastructure.Helpers;
using BabySleepTracker.Data.Models.Db.Base;
using System;

namespace BabySleepTracker.Data.Models.Db.DayNotes
{
    [SQLite.Table("DayNotes")]
    public sealed class DayNoteDb : DbEntity
    {
        public DayNoteDb()
        {
            // A new note is dated NodaTimeHelper.Today and given fixed default colours for both
            // themes, so only Text is left unset.
            Date = NodaTimeHelper.Today;
            ColorLight = "#F5F5F5";
            ColorDark = "#46406B";
        }

        /// <summary>
        /// Дата
        /// </summary>
        public DateTime Date { get; set; }

        public string Text { get; set; }

        /// <summary>
        /// Цвет
        /// </summary>
        public string ColorLight { get; set; }

        /// <summary>
        /// Цвет в темной теме
        /// </summary>
        public string ColorDark { get; set; }

        /// <summary>
        /// Статус обновления норм для статистик
        /// Тип for backwards compatibility
        /// </summary>
        [Obsolete]
        public int? DayStatus { get; set; }
    }
}
