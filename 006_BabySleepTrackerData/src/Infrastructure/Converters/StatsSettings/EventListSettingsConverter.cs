/*
 * Copies event-list statistics settings between the stored row and the in-app object field by
 * field, including the link to an event category.
 */
using BabySleepTracker.Data.Models.Db.StatsSettings;
using BabySleepTracker.Data.Models.Dto.StatsSettings;


namespace BabySleepTracker.Data.Infrastructure.Converters.StatsSettings
{
    public static class EventListSettingsConverter
    {
        /// <summary>
        /// The stored DbId becomes the object's DbId, and all other values pass unchanged.
        /// </summary>
        public static EventListSettingsDto ToDto(this EventListSettingsDb db)
        {
            var dto = new EventListSettingsDto()
            {
                DbId = db.DbId,
                Type = db.Type,
                Order = db.Order,
                IsEnabled = db.IsEnabled,
                IsInFavorites = db.IsInFavorites,
                EventCategoryId = db.EventCategoryId
            };

            return dto;
        }

        /// <summary>
        /// The object's DbId is written to the row's Id, so saving it targets the same row it was
        /// read from.
        /// </summary>
        public static EventListSettingsDb ToDb(this EventListSettingsDto dto)
        {
            var db = new EventListSettingsDb()
            {
                Id = dto.DbId,
                Type = dto.Type,
                Order = dto.Order,
                IsEnabled = dto.IsEnabled,
                IsInFavorites = dto.IsInFavorites,
                EventCategoryId = dto.EventCategoryId
            };
            return db;
        }
    }
}
