/*
 * Sleep place storage contract on the older base. One save call either adds or updates, with
 * ordering optional.
 */
using BabySleepTracker.Data.Models.Db.Sleeps;
using BabySleepTracker.Data.Models.Dto.Sleep;
using BabySleepTracker.Data.Repositories.Base;

namespace BabySleepTracker.Data.Repositories.Sleeps
{
    public interface ISleepPlaceRepository : ISqliteRepositoryBaseOld<SleepPlaceDb, SleepPlaceDto>
    {
        void AddOrUpdate(SleepPlaceDto dto, bool withOrdering);
    }
}
