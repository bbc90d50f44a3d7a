/*
 * Event stats settings use the older base. Favorites are keyed by the pair of category id and
 * stats type, and there are calls to list, test, add and remove them.
 */
using System.Collections.Generic;
using BabySleepTracker.Infrastructure.Data.Repositories.Base;
using BabySleepTracker.Models.Db.StatsSettings;
using BabySleepTracker.Models.Dto.StatsSettings;

namespace BabySleepTracker.Infrastructure.Data.Repositories.StatsSettings
{
    public interface IEventStatsRepository : ISqliteRepositoryBaseOld<EventListSettingsDb, EventStatsDto>
    {
        IReadOnlyList<EventStatsDto> GetFavorites();

        bool IsInFavorites(string categoryId, string statsType);

        void AddToFavorites(string categoryId, string statsType);

        void RemoveFromFavorites(string categoryId, string statsType);

        /// <summary>
        /// isEnabled defaults to null, so a plain GetOrdered() call passes null.
        /// </summary>
        IReadOnlyList<EventStatsDto> GetOrdered(bool? isEnabled = null);
    }
}
