/*
 * Converts sleep records between the database row and the DTO, in both directions, and returns
 * null for null input. Start and end are each split into a UTC time plus an offset string when
 * stored, and recombined when read. Places, tags and notifications are lists on the DTO and one
 * separator-joined string each in the row.
 */
using System;
using BabySleepTracker.Infrastructure.Const;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Models.Db.Sleeps;
using BabySleepTracker.Models.Dto.Sleep;

namespace BabySleepTracker.Infrastructure.Data.Converters.Sleep
{
    public static class SleepConverter
    {
        public static SleepDto ToDto(this SleepItemDb db)
        {
            if (db is null)
            {
                return null;
            }

            var dto = new SleepDto
            {
                DbId = db.Id,
                SyncId = db.SyncId,
                ChildId = db.ChildId,
                ChildIdForSync = db.ChildIdForSync,
                Start = DateTimeOffsetHelper.CreateFromUtc(db.StartTime, TimeZoneHelper.ParseOffsetString(db.StartOffset)),
                Comment = db.Comment,
                IsNight = db.IsNight,
            };

            // A sleep with no EndTime gets no End on the DTO.
            if (db.EndTime.HasValue)
            {
                // When the end has no offset text of its own, the start's offset is used, so the
                // end is shown in the start's zone.
                var offset = !string.IsNullOrEmpty(db.EndOffset) ? TimeZoneHelper.ParseOffsetString(db.EndOffset) : TimeZoneHelper.ParseOffsetString(db.StartOffset);
                dto.End = DateTimeOffsetHelper.CreateFromUtc(db.EndTime.Value, offset);
            }

            // RemoveEmptyEntries drops empty pieces, so doubled or trailing separators add no
            // blank entries.
            if (string.IsNullOrWhiteSpace(db.Places) == false)
            {
                dto.Places.AddRange(db.Places.Split(OtherConstant.Separator, StringSplitOptions.RemoveEmptyEntries));
            }

            if (string.IsNullOrWhiteSpace(db.Tags) == false)
            {
                dto.Tags.AddRange(db.Tags.Split(OtherConstant.Separator, StringSplitOptions.RemoveEmptyEntries));
            }

            if (string.IsNullOrWhiteSpace(db.Notifications) == false)
            {
                dto.Notifications.AddRange(db.Notifications.Split(OtherConstant.Separator, StringSplitOptions.RemoveEmptyEntries));
            }

            return dto;
        }

        public static SleepItemDb ToDb(this SleepDto dto)
        {
            if (dto == null)
            {
                return null;
            }

            // UtcDateTime discards the offset, which is why StartOffset stores it beside the time.
            // For example, a start of 21:00 at +03:00 is saved as a StartTime of 18:00 with a
            // three-hour offset.
            var db = new SleepItemDb
            {
                Id = dto.DbId,
                SyncId = dto.SyncId,
                ChildId = dto.ChildId,
                ChildIdForSync = dto.ChildIdForSync,
                StartTime = dto.Start.UtcDateTime,
                StartOffset = TimeSpanHelper.TimeSpanToString(dto.Start.Offset),
                Comment = dto.Comment,
                IsNight = dto.IsNight,
                Places = string.Join(OtherConstant.Separator, dto.Places),
                Tags = string.Join(OtherConstant.Separator, dto.Tags),
                Notifications = string.Join(OtherConstant.Separator, dto.Notifications),
            };
            // When there is no end, EndTime and EndOffset keep whatever values the new SleepItemDb
            // starts with.
            if (dto.End.HasValue)
            {
                db.EndTime = dto.End.Value.UtcDateTime;
                db.EndOffset = TimeSpanHelper.TimeSpanToString(dto.End.Value.Offset);
            }

            return db;
        }
    }
}
