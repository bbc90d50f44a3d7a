/*
 * Sleep list statistics settings contract on the older generic base. Besides the ordered read, it
 * returns the enabled and the disabled settings as separate read-only collections.
 */
using System.Collections.Generic;
using BabySleepTracker.Data.Models.Db.StatsSettings;
using BabySleepTracker.Data.Models.Dto.StatsSettings;
using BabySleepTracker.Data.Repositories.Base;

namespace BabySleepTracker.Data.Repositories.StatsSettings
{
    public interface ISleepListSettingsRepository : ISqliteRepositoryBaseOld<SleepListSettingsDb, SleepListSettingsDto>
    {
        IReadOnlyCollection<SleepListSettingsDto> GetOrdered();

        IReadOnlyCollection<SleepListSettingsDto> GetAllEnabled();

        IReadOnlyCollection<SleepListSettingsDto> GetAllDisabled();
    }
}
