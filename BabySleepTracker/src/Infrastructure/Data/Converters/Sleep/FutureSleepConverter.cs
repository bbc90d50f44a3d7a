/*
 * Maps a stored planning-sleep row to the DTO for a future sleep, and back. The start is kept as a
 * UTC value with a separate offset string. The place travels only by its sync ID. Notifications
 * are held in one separator-joined string.
 */
using System;
using BabySleepTracker.Infrastructure.Const;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Models.Db.Sleeps;
using BabySleepTracker.Models.Dto.Planning;

namespace BabySleepTracker.Infrastructure.Data.Converters.Sleep
{
    public static class FutureSleepConverter
    {
        /// <summary>
        /// db must be non-null, because its members are read without a check.
        /// </summary>
        public static FutureSleepDto ToDto(this PlanningSleepDb db)
        {
            var dto = new FutureSleepDto
            {
                DbId = db.DbId,
                SyncId = db.SyncId,
                ChildId = db.ChildId,
                ChildIdForSync = db.ChildIdForSync,
                Start = DateTimeOffsetHelper.CreateFromUtc(db.Start, TimeSpanHelper.StringToTimeSpan(db.StartOffset)),
                PlaceId = db.PlaceIdForSync,
            };

            // Null, empty or whitespace-only text leaves the DTO's list as it starts. This matches
            // the empty string ToDb writes for an empty list, so an empty list survives a round
            // trip.
            if (string.IsNullOrWhiteSpace(db.Notifications) == false)
            {
                dto.Notifications.AddRange(db.Notifications.Split(OtherConstant.Separator, StringSplitOptions.RemoveEmptyEntries));
            }

            return dto;
        }

        public static PlanningSleepDb ToDb(this FutureSleepDto dto)
        {
            return new PlanningSleepDb
            {
                DbId = dto.DbId,
                SyncId = dto.SyncId,
                ChildId = dto.ChildId,
                ChildIdForSync = dto.ChildIdForSync,
                Start = dto.Start.UtcDateTime,
                StartOffset = TimeSpanHelper.TimeSpanToString(dto.Start.Offset),
                PlaceIdForSync = dto.PlaceId,
                Notifications = string.Join(OtherConstant.Separator, dto.Notifications),
            };
        }
    }
}
