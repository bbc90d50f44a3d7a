/*
 * Copies the short-review statistics settings between the stored row and the in-app object: type,
 * order, the enabled flag and the favorite flag.
 */
using BabySleepTracker.Data.Models.Db.StatsSettings;
using BabySleepTracker.Data.Models.Dto.StatsSettings;


namespace BabySleepTracker.Data.Infrastructure.Converters.StatsSettings
{
    public static class ShortReviewSettingsConverter
    {
        /// <summary>
        /// The row's DbId maps to the object's DbId, and the other fields are copied as they are.
        /// </summary>
        public static ShortReviewSettingsDto ToDto(this ShortReviewSettingsDb db)
        {
            var dto = new ShortReviewSettingsDto()
            {
                DbId = db.DbId,
                Type = db.Type,
                Order = db.Order,
                IsEnabled = db.IsEnabled,
                IsInFavorites = db.IsInFavorites,
            };

            return dto;
        }

        /// <summary>
        /// DbId goes back into the row's Id, so the row keeps its identity on save.
        /// </summary>
        public static ShortReviewSettingsDb ToDb(this ShortReviewSettingsDto dto)
        {
            var db = new ShortReviewSettingsDb()
            {
                Id = dto.DbId,
                Type = dto.Type,
                Order = dto.Order,
                IsEnabled = dto.IsEnabled,
                IsInFavorites = dto.IsInFavorites
            };
            return db;
        }
    }
}
