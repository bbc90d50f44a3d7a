/*
 * Converts events between the database form, which stores each moment as a UTC date plus a
 * separate offset string, and the DTO form, which holds DateTimeOffset values; the end is optional
 * on both sides.
 */
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Models.Db.Events;
using BabySleepTracker.Models.Dto.Events;

namespace BabySleepTracker.Infrastructure.Data.Converters.Events;

public static class EventConverter
{
    /// <summary>
    /// Преобразует объект базы данных в объект передачи данных
    /// </summary>
    public static EventDto ToDto(this SleepFoodDb db)
    {
        var eventDto = new EventDto
        {
            DbId = db.DbId,
            SyncId = db.SyncId,
            ChildId = db.ChildId,
            ChildIdForSync = db.ChildIdForSync,
            Start = DateTimeOffsetHelper.CreateFromUtc(db.StartDate, TimeZoneHelper.ParseOffsetString(db.StartOffset)),
            Comment = db.Comment,
            CategoryId = db.CategoryIdForSync
        };

        // Если есть дата окончания, добавляем её
        if (db.EndDate.HasValue)
        {
            // An empty or missing EndOffset falls back to the start offset, so an event stored
            // with only a start offset still gets its end in that offset.
            var endOffset = !string.IsNullOrEmpty(db.EndOffset)
                ? TimeZoneHelper.ParseOffsetString(db.EndOffset)
                : TimeZoneHelper.ParseOffsetString(db.StartOffset);
            
            eventDto.End =  DateTimeOffsetHelper.CreateFromUtc(db.EndDate.Value, endOffset);
        }

        return eventDto;
    }

    /// <summary>
    /// Преобразует объект передачи данных в объект базы данных
    /// </summary>
    public static SleepFoodDb ToDb(this EventDto dto)
    {
        // Start is split in two: for 10:00 at +03:00, StartDate gets 07:00 as a UTC DateTime and
        // the three-hour offset is written to StartOffset through TimeSpanToString.
        var db = new SleepFoodDb
        {
            Id = dto.DbId,
            SyncId = dto.SyncId,
            ChildId = dto.ChildId,
            ChildIdForSync = dto.ChildIdForSync,
            StartDate = dto.Start.UtcDateTime,
            StartOffset = TimeSpanHelper.TimeSpanToString(dto.Start.Offset),
            Comment = dto.Comment,
            CategoryIdForSync = dto.CategoryId
        };

        // Если есть дата окончания, добавляем её
        if (dto.End.HasValue)
        {
            // Set only when End has a value; otherwise EndDate and EndOffset keep a new
            // SleepFoodDb's initial values.
            db.EndDate = dto.End.Value.UtcDateTime;
            db.EndOffset = TimeSpanHelper.TimeSpanToString(dto.End.Value.Offset);
        }

        return db;
    }
}
