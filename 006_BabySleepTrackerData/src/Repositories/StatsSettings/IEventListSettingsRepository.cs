/*
 * Event list statistics settings contract, keyed by an event category id and a statistic type id
 * passed as plain ints.
 */
using System.Collections.Generic;
using BabySleepTracker.Data.Models.Db.StatsSettings;
using BabySleepTracker.Data.Models.Dto.StatsSettings;
using BabySleepTracker.Data.Repositories.Base;

namespace BabySleepTracker.Data.Repositories.StatsSettings
{
    public interface IEventListSettingsRepository : ISqliteRepositoryBaseOld<EventListSettingsDb, EventListSettingsDto>
    {
        IReadOnlyList<EventListSettingsDto> GetFavorites();

        /// <summary>
        /// The favorite check, add and remove calls all address one setting by the same category
        /// and type pair.
        /// </summary>
        bool IsInFavorites(int eventCategory, int statType);

        void AddToFavorites(int eventCategory, int statType);

        void RemoveFromFavorites(int eventCategory, int statType);

        IReadOnlyList<EventListSettingsDto> GetAll(bool? isEnabled = null);
    }
}
