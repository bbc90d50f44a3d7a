/*
 * Maps a sleep tag to the SleepTags table with a caption, a sort position and separate light and
 * dark colour strings; the integer Type is kept but marked obsolete.
 */
using BabySleepTracker.Data.Models.Db.Base;
using System;

namespace BabySleepTracker.Data.Models.Db.Sleeps
{
    [SQLite.Table("SleepTags")]
    public sealed class SleepTagDb : DbEntity_Old
    {
        public string Header { get; set; }

        /// <summary>
        /// Порядковый номер
        /// </summary>
        public int Order { get; set; }

        /// <summary>
        /// Тип условия for backwards compatibility
        /// </summary>
        [Obsolete]
        public int Type { get; set; }

        public string Color { get; set; }

        public string ColorDark { get; set; }
    }
}
