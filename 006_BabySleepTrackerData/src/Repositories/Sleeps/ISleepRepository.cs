/*
 * Sleep record storage contract on the older generic base, mapping SleepItemDb rows to SleepDto.
 * For each child it reads the sleeps of a day, the first, last and active sleep, the last place
 * used and the date ranges already taken in a period. It can also clear one place from the sleeps
 * that use it.
 */
using System;
using System.Collections.Generic;
using BabySleepTracker.Data.Models;
using BabySleepTracker.Data.Models.Db.Sleeps;
using BabySleepTracker.Data.Models.Dto.Sleep;
using BabySleepTracker.Data.Repositories.Base;

namespace BabySleepTracker.Data.Repositories.Sleeps
{
    public interface ISleepRepository : ISqliteRepositoryBaseOld<SleepItemDb, SleepDto>
    {
        IReadOnlyList<SleepDto> GetOrderedSleepsForDate(int childId, DateTime date, bool checkLastDate = true);

        IReadOnlyList<SleepDto> GetAllSleepsBetweenTodayAndTomorrow(DateTime date, int childId);

        SleepDto GetLastActiveSleep(int childId, DateTime? date = null);

        SleepDto GetFirstSleep(int childId);

        SleepDto GetLastSleep(int childId);

        /// <summary>
        /// The nullable result leaves room for a child with no recorded place.
        /// </summary>
        int? GetLastSleepPlace(int childId);

        void ClearSleepPlace(int placeId);

        /// <summary>
        /// Takes no child id, unlike the other reads here.
        /// </summary>
        DateTime GetFirstSleepStartDate();

        /// <summary>
        /// Для диапазонов в календаре слепа и еды
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <param name="childId"></param>
        /// <param name="sleepForExclude"></param>
        /// <returns></returns>
        IReadOnlyCollection<DateRange> GetDateRangesForPeriod(DateTime start, DateTime end, int childId,
            int sleepForExclude);
    }
}
