/*
 * Maps sleep places between database and DTO form, renaming Header to Text and Color to ColorLight
 * while copying order and dark colour directly.
 */
using BabySleepTracker.Models.Db.Sleeps;
using BabySleepTracker.Models.Dto.Sleep;

namespace BabySleepTracker.Infrastructure.Data.Converters.Sleep;

public static class SleepPlaceConverter
{
    public static SleepPlaceDto ToDto(this SleepPlaceDb db)
    {
        return new SleepPlaceDto
        {
            DbId = db.DbId,
            SyncId = db.SyncId,
            Text = db.Header,
            Order = db.Order,
            ColorLight = db.Color,
            ColorDark = db.ColorDark
        };
    }
    
    public static SleepPlaceDb ToDb(this SleepPlaceDto dto)
    {
        // Writes DbId into Id, whereas ToDto reads DbId back; a null dto throws on its first
        // property read.
        return new SleepPlaceDb
        {
            Id = dto.DbId,
            SyncId = dto.SyncId,
            Header = dto.Text,
            Order = dto.Order,
            Color = dto.ColorLight,
            ColorDark = dto.ColorDark
        };
    }
}
