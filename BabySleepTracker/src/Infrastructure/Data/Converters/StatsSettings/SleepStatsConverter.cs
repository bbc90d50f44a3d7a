/*
 * Copies sleep-list statistics settings between the stored row and its DTO: the key goes from DbId
 * to Id, Type comes from TypeNew, and Order and IsEnabled are copied as they are.
 */
using BabySleepTracker.Models.Db.StatsSettings;
using BabySleepTracker.Models.Dto.StatsSettings;

namespace BabySleepTracker.Infrastructure.Data.Converters.StatsSettings
{
    public static class SleepStatsConverter
    {
        /// <summary>
        /// Columns not named here, such as Type, are not carried into the DTO.
        /// </summary>
        public static SleepStatsDto ToDto(this SleepListSettingsDb db)
        {
            return new SleepStatsDto
            {
                DbId = db.DbId,
                SyncId = db.SyncId,
                Type = db.TypeNew,
                Order = db.Order,
                IsEnabled = db.IsEnabled,
            };
        }

        public static SleepListSettingsDb ToDb(this SleepStatsDto dto)
        {
            return new SleepListSettingsDb
            {
                Id = dto.DbId,
                SyncId = dto.SyncId,
                TypeNew = dto.Type,
                Order = dto.Order,
                IsEnabled = dto.IsEnabled,
            };
        }
    }
}
