/*
 * Converts a recorded sleep between the stored row, which holds UTC times with per-time offset
 * strings, and the in-app object, which holds local times with offset spans. The start and the end
 * each carry their own offset, so a sleep that crosses a zone change keeps both times right. Tags,
 * place ids and the comment pass through unchanged.
 */
using BabySleepTracker.Data.Infrastructure.Helpers;
using BabySleepTracker.Data.Models.Db.Sleeps;
using BabySleepTracker.Data.Models.Dto.Sleep;


namespace BabySleepTracker.Data.Infrastructure.Converters.Sleep
{
    public static class SleepConverter
    {
        /// <summary>
        /// A null row gives null. A missing end time stays null, but EndOffset is still parsed,
        /// falling back to the selected zone when blank. For example, a start stored as 21:00 UTC
        /// with an offset of +3 hours is shown as 00:00 the next day.
        /// </summary>
        public static SleepDto ToDto(this SleepItemDb db)
        {
            if (db == null)
            {
                return null;
            }
            var dto = new SleepDto
            {
                DbId = db.Id,
                ChildId = db.ChildId,
                StartTime = TimeZoneHelper.DateToLocal(db.StartTime, db.StartOffset),
                StartOffset = TimeZoneHelper.GetOffsetFromString(db.StartOffset),
                EndTime = db.EndTime != null ? TimeZoneHelper.DateToLocal(db.EndTime.Value, db.EndOffset) : (System.DateTime?)null,
                EndOffset = TimeZoneHelper.GetOffsetFromString(db.EndOffset),
                Comment = db.Comment,
                IsNight = db.IsNight,
                SleepPlaceId = db.Place,
                SecondSleepPlaceId = db.PlaceSecond,
                TagsInternal = db.Tags
            };

            return dto;
        }

        /// <summary>
        /// A null object gives a null row. Each time is shifted back to UTC with its own offset,
        /// and both offsets are saved as strings even when there is no end time.
        /// </summary>
        public static SleepItemDb ToDb(this SleepDto dto)
        {
            if(dto == null)
            {
                return null;
            }
            var db = new SleepItemDb
            {
                Id = dto.DbId,
                ChildId = dto.ChildId,
                StartTime = TimeZoneHelper.DateToUtc(dto.StartTime, dto.StartOffset),
                StartOffset = TimeSpanHelper.ToString(dto.StartOffset),
                EndTime = dto.EndTime != null ? TimeZoneHelper.DateToUtc(dto.EndTime.Value, dto.EndOffset) : (System.DateTime?)null,
                EndOffset = TimeSpanHelper.ToString(dto.EndOffset),
                Comment = dto.Comment,
                IsNight = dto.IsNight,
                Place = dto.SleepPlaceId,
                PlaceSecond = dto.SecondSleepPlaceId,
                Tags = dto.TagsInternal
            };
            return db;
        }
    }
}
