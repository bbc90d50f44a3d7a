/*
 * Maps child records field by field between the database model and the DTO, renaming only the id
 * and colour fields.
 */
using BabySleepTracker.Models.Db.Children;
using BabySleepTracker.Models.Dto.Children;

namespace BabySleepTracker.Infrastructure.Data.Converters.Children;

public static class ChildConverter
{
    public static ChildDto ToDto(this ChildItemDb db)
    {
        return new ChildDto
        {
            DbId = db.DbId,
            SyncId = db.SyncId,
            Name = db.Name,
            Birthday = db.Birthday,
            IsSelected = db.IsSelected,
            ColorLight = db.Color,
            ColorDark = db.DarkColor
        };
    }
    
    public static ChildItemDb ToDb(this ChildDto dto)
    {
        // The DTO's DbId is written into Id here while ToDto reads DbId, and ColorLight and
        // ColorDark go to Color and DarkColor.
        return new ChildItemDb
        {
            Id = dto.DbId,
            SyncId = dto.SyncId,
            Name = dto.Name,
            Birthday = dto.Birthday,
            IsSelected = dto.IsSelected,
            Color = dto.ColorLight,
            DarkColor = dto.ColorDark
        };
    }
}
