/*
 * Copies a sleep tag between the stored row and the in-app object, renaming fields on the way.
 */
using BabySleepTracker.Data.Models.Db.Sleeps;
using BabySleepTracker.Data.Models.Dto.Sleep;


namespace BabySleepTracker.Data.Infrastructure.Converters.Sleep
{
    public static class SleepTagConverter
    {
        /// <summary>
        /// The stored Header becomes Text and the stored Color becomes ColorLight, while ColorDark
        /// keeps its name.
        /// </summary>
        public static SleepTagDto ToDto(this SleepTagDb db)
        {
            var dto = new SleepTagDto()
            {
                DbId = db.DbId,
                Text = db.Header,
                Order = db.Order,
                ColorLight = db.Color,
                ColorDark = db.ColorDark
            };

            return dto;
        }

        /// <summary>
        /// Reverses the renaming: Text goes into Header, ColorLight into Color, and DbId into the
        /// row's Id.
        /// </summary>
        public static SleepTagDb ToDb(this SleepTagDto dto)
        {
            var db = new SleepTagDb()
            {
                Id = dto.DbId,
                Header = dto.Text,
                Order = dto.Order,
                Color = dto.ColorLight,
                ColorDark = dto.ColorDark
            };
            return db;
        }
    }
}
