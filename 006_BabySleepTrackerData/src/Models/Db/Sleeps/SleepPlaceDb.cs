/*
 * Maps a sleep place to the SleepPlaces table with a caption, a sort position and a colour string,
 * none of them given a default.
 */
using BabySleepTracker.Data.Models.Db.Base;

namespace BabySleepTracker.Data.Models.Db.Sleeps
{
    [SQLite.Table("SleepPlaces")]
    public sealed class SleepPlaceDb : DbEntity_Old
    {
        public string Header { get; set; }

        /// <summary>
        /// Порядковый номер
        /// </summary>
        public int Order { get; set; }

        public string Color { get; set; }
    }
}
