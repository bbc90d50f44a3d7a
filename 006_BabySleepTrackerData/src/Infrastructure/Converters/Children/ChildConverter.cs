/*
 * Maps a stored child row to the app child object and back, copying each field directly.
 */
using BabySleepTracker.Data.Models.Db.Children;
using BabySleepTracker.Data.Models.Dto.Children;

namespace BabySleepTracker.Data.Infrastructure.Converters.Children
{
    public static class ChildConverter
    {
        /// <summary>
        /// The stored Color and DarkColor become ColorLight and ColorDark. Any new field must be
        /// mapped in both methods.
        /// </summary>
        public static ChildDto ToDto(this ChildItemDb db)
        {
            return new ChildDto
            {
                DbId = db.DbId,
                Name = db.Name,
                Birthday = db.Birthday,
                IsSelected = db.IsSelected,
                ColorLight = db.Color,
                ColorDark = db.DarkColor
            };
        }

        /// <summary>
        /// Reads DbId from the app object but writes it to the row's Id property.
        /// </summary>
        public static ChildItemDb ToDb(this ChildDto dto)
        {
            return new ChildItemDb
            {
                Id = dto.DbId,
                Name = dto.Name,
                Birthday = dto.Birthday,
                IsSelected = dto.IsSelected,
                Color = dto.ColorLight,
                DarkColor = dto.ColorDark
            };
        }
    }
}
