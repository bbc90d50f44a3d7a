/*
 * Event storage contract that keeps events as SleepFoodDb rows and exposes them as EventDto, with
 * the older generic base supplying the usual operations. It adds per-child reads over a time
 * window, the child's latest event and the date ranges already taken in a period. It also creates
 * a new event from only a child id and a category id.
 */
using System;
using System.Collections.Generic;
using BabySleepTracker.Data.Models;
using BabySleepTracker.Data.Models.Db.Events;
using BabySleepTracker.Data.Models.Dto.Events;
using BabySleepTracker.Data.Repositories.Base;

namespace BabySleepTracker.Data.Repositories.Events
{
    public interface IEventRepository : ISqliteRepositoryBaseOld<SleepFoodDb, EventDto>
    {
        /// <summary>
        /// Нужно для графиков слепов
        /// </summary>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <param name="childId"></param>
        /// <returns></returns>
        IReadOnlyCollection<EventDto> GetEventsByPeriod(DateTime startDate, DateTime endDate, int childId);

        EventDto GetLastEvent(int childId);

        /// <summary>
        /// Для диапазонов в календаре слепа и еды
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <param name="childId"></param>
        /// <param name="eventForExclude"></param>
        /// <returns></returns>
        IReadOnlyCollection<DateRange> GetDateRangesForPeriod(DateTime start, DateTime end, int childId,
            int eventForExclude);

        /// <summary>
        /// Takes only ids, so every other field of the new event is left to the implementation.
        /// </summary>
        void CreateEvent(int childId, int categoryId);
    }
}
