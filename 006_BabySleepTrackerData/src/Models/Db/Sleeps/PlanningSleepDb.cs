/*
 * Maps a planned sleep for one child to the PlanningSleeps table, storing its start time with a
 * text offset, an optional sleep place id and the child id.
 */
using BabySleepTracker.Data.Infrastructure.Helpers;
using BabySleepTracker.Data.Models.Db;
using System;

namespace BabySleepTracker.Data.Models.Db.Sleeps
{
    [SQLite.Table("PlanningSleeps")]
    public sealed class PlanningSleepDb : DbEntity
    {
        public PlanningSleepDb()
        {
            // Every new instance converts TimeZoneHelper.SelectedTimeZone to a string through
            // TimeSpanHelper, so a row keeps the offset in force when it was created unless a
            // caller overwrites it.
            StartOffset = TimeSpanHelper.ToString(TimeZoneHelper.SelectedTimeZone);
        }

        /// <summary>
        /// Дата и время начала сна
        /// </summary>
        public DateTime Start { get; set; }

        /// <summary>
        /// Смещение для даты начала
        /// </summary>
        public string StartOffset { get; set; }

        /// <summary>
        /// Место сна
        /// Указывает на <see cref="SleepPlaceDb"/>.
        /// </summary>
        public int? PlaceId { get; set; }

        /// <summary>
        /// Ссылка на ребенка
        /// </summary>
        public int ChildId { get; set; }
    }
}
