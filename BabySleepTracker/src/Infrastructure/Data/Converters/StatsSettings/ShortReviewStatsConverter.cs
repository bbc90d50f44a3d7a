/*
 * Copies short-review statistics settings between the stored row and its DTO. As in the other
 * settings converters, the key is read from DbId and written to Id. The DTO's Type maps to
 * TypeNew, not to the Type column.
 */
using BabySleepTracker.Models.Db.StatsSettings;
using BabySleepTracker.Models.Dto.StatsSettings;

namespace BabySleepTracker.Infrastructure.Data.Converters.StatsSettings
{
    public static class ShortReviewStatsConverter
    {
        public static ShortReviewStatsDto ToDto(this ShortReviewSettingsDb db)
        {
            return new ShortReviewStatsDto
            {
                DbId = db.DbId,
                SyncId = db.SyncId,
                Type = db.TypeNew,
                Order = db.Order,
                InFavorites = db.IsInFavorites,
            };
        }

        /// <summary>
        /// Unlike the sleep and event settings, there is no IsEnabled field to carry.
        /// </summary>
        public static ShortReviewSettingsDb ToDb(this ShortReviewStatsDto dto)
        {
            return new ShortReviewSettingsDb
            {
                Id = dto.DbId,
                SyncId = dto.SyncId,
                TypeNew = dto.Type,
                Order = dto.Order,
                IsInFavorites = dto.InFavorites,
            };
        }
    }
}
