/*
 * Short review statistics settings contract where one int type identifies a favorite. It offers a
 * check, an add, a remove and a read of all favorites.
 */
using System.Collections.Generic;
using BabySleepTracker.Data.Models.Db.StatsSettings;
using BabySleepTracker.Data.Models.Dto.StatsSettings;
using BabySleepTracker.Data.Repositories.Base;

namespace BabySleepTracker.Data.Repositories.StatsSettings
{
    public interface IShortReviewSettingsRepository : ISqliteRepositoryBaseOld<ShortReviewSettingsDb,
        ShortReviewSettingsDto>
    {
        IReadOnlyCollection<ShortReviewSettingsDto> GetAllFavorites();

        bool IsInFavorites(int type);

        void AddToFavorites(int type);

        void RemoveFromFavorites(int type);
    }
}
