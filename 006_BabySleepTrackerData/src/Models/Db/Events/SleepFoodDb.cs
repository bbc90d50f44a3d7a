/*
 * Holds one event for a child, such as a feeding, with a start time, an optional end, an offset
 * string for each, a comment and a category id. It has no Table attribute, so SQLite-net names its
 * table after the class. The obsolete nullable Type is kept alongside CategoryId.
 */
using BabySleepTracker.Data.Infrastructure.Helpers;
using BabySleepTracker.Data.Models.Db.Base;
using System;

namespace BabySleepTracker.Data.Models.Db.Events
{
    public sealed class SleepFoodDb : DbEntityWithChildId
    {
        public SleepFoodDb()
        {
            // New events start at DateTime.UtcNow with both offsets taken from the selected time
            // zone, as sleep rows do, but Comment is left null here.
            StartDate = DateTime.UtcNow;
            StartOffset = TimeSpanHelper.ToString(TimeZoneHelper.SelectedTimeZone);
            EndOffset = TimeSpanHelper.ToString(TimeZoneHelper.SelectedTimeZone);
        }

        /// <summary>
        /// Дата и время события
        /// </summary>
        public DateTime StartDate { get; set; }

        /// <summary>
        /// Смещение для даты события
        /// </summary>
        public string StartOffset { get; set; }

        /// <summary>
        /// Дата и время окончания события
        /// </summary>
        public DateTime? EndDate { get; set; }

        /// <summary>
        /// Смещение для даты окончания
        /// </summary>
        public string EndOffset { get; set; }

        /// <summary>
        /// Комментарий
        /// </summary>
        public string Comment { get; set; }

        /// <summary>
        /// Тип события
        /// </summary>
        public int CategoryId { get; set; }

        /// <summary>
        /// Тип события for backwards compatibility
        /// </summary>
        [Obsolete]
        public int? Type { get; set; }
    }
}
