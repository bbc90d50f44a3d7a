/*
 * Copies the sleep-list statistics settings between the stored row and the in-app object, with no
 * conversion of any value.
 */
using BabySleepTracker.Data.Models.Db.StatsSettings;
using BabySleepTracker.Data.Models.Dto.StatsSettings;


namespace BabySleepTracker.Data.Infrastructure.Converters.StatsSettings
{
    public static class SleepListSettingsConverter
    {
        /// <summary>
        /// Reads the row's DbId into the object and copies type, order and both flags.
        /// </summary>
        public static SleepListSettingsDto ToDto(this SleepListSettingsDb db)
        {
            var dto = new SleepListSettingsDto()
            {
                DbId = db.DbId,
                Type = db.Type,
                Order = db.Order,
                IsEnabled = db.IsEnabled,
                IsInFavorites = db.IsInFavorites
            };

            return dto;
        }

        /// <summary>
        /// Writes DbId into the row's Id so that an existing row is matched again.
        /// </summary>
        public static SleepListSettingsDb ToDb(this SleepListSettingsDto dto)
        {
            var db = new SleepListSettingsDb()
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
