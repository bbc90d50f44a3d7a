/*
 * Converts a planned sleep between its stored form, with a UTC start and an offset string, and the
 * in-app form, with a local start and an offset span.
 */
using BabySleepTracker.Data.Infrastructure.Helpers;
using BabySleepTracker.Data.Models.Db.Sleeps;
using BabySleepTracker.Data.Models.Dto.Planning;


namespace BabySleepTracker.Data.Infrastructure.Converters.Sleep
{
    public static class PlanningSleepConverter
    {
        /// <summary>
        /// The start time and the offset come from the same stored string. A blank string makes
        /// both follow the currently selected zone, so the displayed start and the offset shown
        /// with it always agree.
        /// </summary>
        public static PlanningSleepDto ToDto(this PlanningSleepDb db)
        {
            var dto = new PlanningSleepDto()
            {
                DbId = db.DbId,
                ChildId = db.ChildId,
                Start = TimeZoneHelper.DateToLocal(db.Start, db.StartOffset),
                StartOffset = TimeZoneHelper.GetOffsetFromString(db.StartOffset),
                PlaceId = db.PlaceId
            };

            return dto;
        }

        /// <summary>
        /// Shifts the start back to UTC with the object's own offset, and saves that offset as text
        /// so that a later read applies the same shift.
        /// </summary>
        public static PlanningSleepDb ToDb(this PlanningSleepDto dto)
        {
            var db = new PlanningSleepDb()
            {
                DbId = dto.DbId,
                Start = TimeZoneHelper.DateToUtc(dto.Start, dto.StartOffset),
                StartOffset = TimeSpanHelper.ToString(dto.StartOffset),
                PlaceId = dto.PlaceId,
                ChildId = dto.ChildId,
            };
            return db;
        }
    }
}
