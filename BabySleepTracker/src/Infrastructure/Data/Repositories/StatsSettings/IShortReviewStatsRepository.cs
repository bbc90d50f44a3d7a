/*
 * Short review stats settings use the older base, with favorites keyed by stats type alone. There
 * are calls to list, test, add and remove them.
 */
using System.Collections.Generic;
using BabySleepTracker.Infrastructure.Data.Repositories.Base;
using BabySleepTracker.Models.Db.StatsSettings;
using BabySleepTracker.Models.Dto.StatsSettings;

namespace BabySleepTracker.Infrastructure.Data.Repositories.StatsSettings
{
    public interface IShortReviewStatsRepository : ISqliteRepositoryBaseOld<ShortReviewSettingsDb, ShortReviewStatsDto>
    {
        IReadOnlyCollection<ShortReviewStatsDto> GetAllFavorites();

        bool IsInFavorites(string statsType);

        void AddToFavorites(string statsType);

        void RemoveFromFavorites(string statsType);
    }
}
