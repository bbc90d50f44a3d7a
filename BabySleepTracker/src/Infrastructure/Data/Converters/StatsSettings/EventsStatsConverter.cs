/*
 * Copies event-list statistics settings between the stored row and its DTO, field by field. The
 * key is read from DbId but written to Id. The DTO's Type comes from the TypeNew column, and
 * InFavorites pairs with IsInFavorites.
 */
using BabySleepTracker.Models.Db.StatsSettings;
using BabySleepTracker.Models.Dto.StatsSettings;

namespace BabySleepTracker.Infrastructure.Data.Converters.StatsSettings
{
    public static class EventsStatsConverter
    {
        public static EventStatsDto ToDto(this EventListSettingsDb db)
        {
            return new EventStatsDto
            {
                DbId = db.DbId,
                SyncId = db.SyncId,
                Type = db.TypeNew,
                Order = db.Order,
                IsEnabled = db.IsEnabled,
                InFavorites = db.IsInFavorites,
                EventCategoryIdForSync = db.EventCategoryIdForSync,
            };
        }

        /// <summary>
        /// The category is set only through its sync ID; no integer category ID is written here.
        /// </summary>
        public static EventListSettingsDb ToDb(this EventStatsDto dto)
        {
            return new EventListSettingsDb
            {
                Id = dto.DbId,
                SyncId = dto.SyncId,
                TypeNew = dto.Type,
                Order = dto.Order,
                IsEnabled = dto.IsEnabled,
                IsInFavorites = dto.InFavorites,
                EventCategoryIdForSync = dto.EventCategoryIdForSync,
            };
        }
    }
}
