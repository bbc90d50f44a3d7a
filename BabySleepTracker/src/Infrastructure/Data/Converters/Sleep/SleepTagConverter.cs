/*
 * Maps sleep tags between database and DTO form with the same pairing as sleep places: Header to
 * Text, Color to ColorLight, with ColorDark and Order unchanged.
 */
using BabySleepTracker.Models.Db.Sleeps;
using BabySleepTracker.Models.Dto.Sleep;

namespace BabySleepTracker.Infrastructure.Data.Converters.Sleep;

public static class SleepTagConverter
{
    public static SleepTagDto ToDto(this SleepTagDb db)
    {
        return new SleepTagDto
        {
            DbId = db.DbId,
            SyncId = db.SyncId,
            Text = db.Header,
            Order = db.Order,
            ColorLight = db.Color,
            ColorDark = db.ColorDark
        };
    }

    public static SleepTagDb ToDb(this SleepTagDto dto)
    {
        // The DTO's DbId goes into Id, whereas ToDto reads the DB object's DbId.
        return new SleepTagDb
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
