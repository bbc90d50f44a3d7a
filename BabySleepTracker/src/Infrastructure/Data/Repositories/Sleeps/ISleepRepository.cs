/*
 * Sleep records use the older base, and most queries are scoped by a string child id. The first
 * and last sleep, the last active sleep and the last place are read per child. Two queries cover
 * every child: the earliest sleep start date and the months that hold data.
 */
using System;
using System.Collections.Generic;
using BabySleepTracker.Infrastructure.Data.Repositories.Base;
using BabySleepTracker.Models.Common;
using BabySleepTracker.Models.Db.Sleeps;
using BabySleepTracker.Models.Dto.Sleep;

namespace BabySleepTracker.Infrastructure.Data.Repositories.Sleeps
{
    public interface ISleepRepository : ISqliteRepositoryBaseOld<SleepItemDb, SleepDto>
    {
        /// <summary>
        /// date is optional and defaults to null.
        /// </summary>
        SleepDto GetLastActiveSleep(string childId, DateTime? date = null);

        SleepDto GetFirstSleep(string childId);

        SleepDto GetLastSleep(string childId);

        /// <summary>
        /// Mixes a string child id with an integer sleep key.
        /// </summary>
        bool IsLastSleep(string childId, int sleepId);

        string GetLastSleepPlace(string childId);

        /// <summary>
        /// Takes a place id string, with no child scope.
        /// </summary>
        void ClearSleepPlace(string placeId);

        DateTime GetFirstSleepStartDate();

        /// <summary>
        /// Same shape as the event range query, with one integer sleep key excluded.
        /// </summary>
        IReadOnlyCollection<DateOffsetRange> GetDateRangesForPeriod(string childId,
                                                                    DateTime start,
                                                                    DateTime end,
                                                                    int sleepForExclude);

        IReadOnlyList<DateTime> GetMonthsWithData();

        IReadOnlyList<SleepDto> GetSleepWithNotifications(string childId);
    }
}
