/*
 * Event records are stored as SleepFoodDb and mapped to EventDto. Per-child queries return the
 * last event and the date ranges inside a period. A separate query lists the months that hold
 * data.
 */
using System;
using System.Collections.Generic;
using BabySleepTracker.Infrastructure.Data.Repositories.Base;
using BabySleepTracker.Models.Common;
using BabySleepTracker.Models.Db.Events;
using BabySleepTracker.Models.Dto.Events;

namespace BabySleepTracker.Infrastructure.Data.Repositories.Events
{
    public interface IEventRepository : ISqliteRepositoryBaseOld<SleepFoodDb, EventDto>
    {
        EventDto GetLastEvent(string childId);

        /// <summary>
        /// The int eventForExclude names one event to leave out of the returned ranges.
        /// </summary>
        IReadOnlyCollection<DateOffsetRange> GetDateRangesForPeriod(string childId,
                                                                    DateTime start,
                                                                    DateTime end,
                                                                    int eventForExclude);

        /// <summary>
        /// Takes no child id, unlike the other two queries.
        /// </summary>
        IReadOnlyList<DateTime> GetMonthsWithData();
    }
}
