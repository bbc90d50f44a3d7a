/*
 * Sleep stats settings use the older base, adding an ordered read that takes an optional enabled
 * filter.
 */
using System.Collections.Generic;
using BabySleepTracker.Infrastructure.Data.Repositories.Base;
using BabySleepTracker.Models.Db.StatsSettings;
using BabySleepTracker.Models.Dto.StatsSettings;

namespace BabySleepTracker.Infrastructure.Data.Repositories.StatsSettings
{
    public interface ISleepStatsRepository : ISqliteRepositoryBaseOld<SleepListSettingsDb, SleepStatsDto>
    {
        /// <summary>
        /// isEnabled defaults to null when omitted.
        /// </summary>
        IReadOnlyCollection<SleepStatsDto> GetOrdered(bool? isEnabled = null);
    }
}
