/*
 * Maps one recorded sleep for a child to the DreamItems table: a start time and an optional end
 * time, each with its own offset string, a night flag, a comment, up to two place ids and a tags
 * string. A new instance starts at the current UTC time, with both offsets taken from the selected
 * time zone and empty text fields, and EndTime stays null until something sets it.
 */
using BabySleepTracker.Data.Infrastructure.Helpers;
using BabySleepTracker.Data.Models.Db.Base;
using System;
using System.Diagnostics;

namespace BabySleepTracker.Data.Models.Db.Sleeps
{
    [SQLite.Table("DreamItems")]
    [DebuggerDisplay("{StartTime} - {EndTime} - {IsNight}")]
    public sealed class SleepItemDb : DbEntityWithChildId
    {
        public SleepItemDb()
        {
            // StartTime comes from DateTime.UtcNow, so it holds UTC; the offset strings are stored
            // beside it rather than applied to it.
            StartTime = DateTime.UtcNow;
            StartOffset = TimeSpanHelper.ToString(TimeZoneHelper.SelectedTimeZone);
            // EndOffset is filled even though EndTime is still null, so a new row never has a null
            // end offset.
            EndOffset = TimeSpanHelper.ToString(TimeZoneHelper.SelectedTimeZone);
            // Comment and Tags start as empty strings rather than null, so readers of a fresh row
            // need no null check on them.
            Comment = string.Empty;
            Tags = string.Empty;
        }

        /// <summary>
        /// Дата и время начала сна
        /// </summary>
        public DateTime StartTime { get; set; }

        /// <summary>
        /// Смещение для даты начала
        /// </summary>
        public string StartOffset { get; set; }

        /// <summary>
        /// Дата и время окончания сна
        /// </summary>
        public DateTime? EndTime { get; set; }

        /// <summary>
        /// Смещение для даты окончания
        /// </summary>
        public string EndOffset { get; set; }

        /// <summary>
        /// Комментарий
        /// </summary>
        public string Comment { get; set; }

        /// <summary>
        /// Ночной ли сон
        /// </summary>
        public bool IsNight { get; set; }

        /// <summary>
        /// Место сна
        /// Указывает на <see cref="SleepPlaceDb"/>.
        /// </summary>
        public int? Place { get; set; }

        /// <summary>
        /// Второе место сна
        /// </summary>
        public int? PlaceSecond { get; set; }

        /// <summary>
        /// Указывает на id <see cref="SleepTagDb"/>.
        /// </summary>
        public string Tags { get; set; }
    }
}
