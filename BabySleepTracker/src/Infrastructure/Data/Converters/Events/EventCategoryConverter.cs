/*
 * Maps event categories between database and DTO form, translating the colour column names and
 * keeping text and order as they are.
 */
using BabySleepTracker.Models.Db.Events;
using BabySleepTracker.Models.Dto.Events;

namespace BabySleepTracker.Infrastructure.Data.Converters.Events;

public static class EventCategoryConverter
{
    public static EventCategoryDto ToDto(this EventCategoryDb db)
    {
        return new EventCategoryDto
        {
            DbId = db.DbId,
            SyncId = db.SyncId,
            Text = db.Text,
            ColorLight = db.ColorString,
            ColorDark = db.DarkColorString,
            Order = db.Order
        };
    }
    
    public static EventCategoryDb ToDb(this EventCategoryDto dto)
    {
        // ToDb writes DbId into Id, while ToDto reads DbId; ColorString and DarkColorString back
        // the DTO's ColorLight and ColorDark.
        return new EventCategoryDb
        {
            Id = dto.DbId,
            SyncId = dto.SyncId,
            Text = dto.Text,
            ColorString = dto.ColorLight,
            DarkColorString = dto.ColorDark,
            Order = dto.Order
        };
    }
}
