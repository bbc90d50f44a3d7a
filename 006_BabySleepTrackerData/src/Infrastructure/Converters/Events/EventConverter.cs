/*
 * Converts stored sleep and feeding event rows to app event objects and back, as extension
 * methods. Start and end dates pass through TimeZoneHelper together with the offset stored beside
 * each one, so a date and its offset always travel as a pair.
 */
using System;
using BabySleepTracker.Data.Infrastructure.Helpers;
using BabySleepTracker.Data.Models.Db.Events;
using BabySleepTracker.Data.Models.Dto.Events;

namespace BabySleepTracker.Data.Infrastructure.Converters.Events
{
    public static class EventConverter
    {
        public static EventDto ToDto(this SleepFoodDb db)
        {
            return new EventDto
            {
                DbId = db.DbId,
                ChildId = db.ChildId,
                StartDate = TimeZoneHelper.DateToLocal(db.StartDate, db.StartOffset),
                StartOffset = TimeZoneHelper.GetOffsetFromString(db.StartOffset),
                EndDate = db.EndDate == null ? (DateTime?) null : TimeZoneHelper.DateToLocal(db.EndDate.Value, db.EndOffset),
                EndOffset = TimeZoneHelper.GetOffsetFromString(db.EndOffset),
                Comment = db.Comment,
                CategoryId = db.CategoryId
            };
        }

        /// <summary>
        /// Mirror of ToDto: dates go back through TimeZoneHelper.DateToUtc, and offsets are written
        /// as strings by TimeSpanHelper.
        /// </summary>
        public static SleepFoodDb ToDb(this EventDto dto)
        {
            return new SleepFoodDb
            {
                Id = dto.DbId,
                
                ChildId = dto.ChildId,
                StartDate = TimeZoneHelper.DateToUtc(dto.StartDate, dto.StartOffset),
                StartOffset = TimeSpanHelper.ToString(dto.StartOffset),

                EndDate = dto.EndDate == null ? (DateTime?) null : TimeZoneHelper.DateToUtc(dto.EndDate.Value, dto.EndOffset),
                EndOffset = TimeSpanHelper.ToString(dto.EndOffset),
                Comment = dto.Comment,
                CategoryId = dto.CategoryId
            };
        }
    }
}
