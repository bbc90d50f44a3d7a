/*
 * Reads and creates child events stored as SleepFoodDb rows, converting them with EventConverter.
 * GetEventsByPeriod and GetDateRangesForPeriod both select a child's rows by UTC start date,
 * newest first; the first keeps only events overlapping the requested period, the second turns
 * them into date ranges. GetLastEvent returns the newest event, and CreateEvent saves a new open
 * event starting now.
 */
using BabySleepTracker.Data.Infrastructure.Converters.Events;
using BabySleepTracker.Data.Infrastructure.Helpers;
using BabySleepTracker.Data.Models;
using BabySleepTracker.Data.Models.Db.Events;
using BabySleepTracker.Data.Models.Dto.Events;
using BabySleepTracker.Data.Repositories.Base;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BabySleepTracker.Data.Repositories.Events;

/// <inheritdoc cref="IEventRepository"/>
public sealed class EventRepository(DbContextBase dbContext) : SqliteRepositoryBaseOld<SleepFoodDb, EventDto>(dbContext),
    IEventRepository
{
    /// <inheritdoc />
    public IReadOnlyCollection<EventDto> GetEventsByPeriod(DateTime startDate, DateTime endDate, int childId)
    {
        // The database filter sees only start dates, so the window is widened by a day on each
        // side, skipped at MinValue and MaxValue where AddDays would throw; for the 10th to the
        // 12th it fetches starts from the 9th to the 13th.
        var iStartDate = startDate > DateTime.MinValue ? startDate.AddDays(-1) : startDate;
        var startUtc = iStartDate.DateToUtc();
        var iEndDate = endDate < DateTime.MaxValue ? endDate.AddDays(1) : endDate;
        var endUtc = iEndDate.DateToUtc();

        var all = Table()
	               .Where(x => x.ChildId == childId
	                           && startUtc <= x.StartDate && x.StartDate <= endUtc)
	               .OrderByDescending(x => x.StartDate)
	               .Select(ToDto)
	               .ToArray();

        // Нам надо получить все события, которые попадают в выбранный интервал
        var result = new List<EventDto>(20);
        foreach (var oneDto in all)
        {
            // The exact overlap test uses the original dates, treating events with an end as
            // intervals and open events as a single moment.
            if (oneDto.EndDate.HasValue
                    ? DateHelper.IsIntersected(startDate, endDate, oneDto.StartDate, oneDto.EndDate.Value)
                    : DateHelper.IsIntersected(startDate, endDate, oneDto.StartDate))
            {
                result.Add(oneDto);
            }
        }

        return result;
    }

    /// <inheritdoc />
    public EventDto GetLastEvent(int childId)
    {
        var dayNoteDb = Table().Where(x => x.ChildId == childId).OrderByDescending(x => x.StartDate)
                               .FirstOrDefault();
        // Null when the child has no events.
        return dayNoteDb == null ? null : EventConverter.ToDto(dayNoteDb);
    }

    /// <inheritdoc />
    public IReadOnlyCollection<DateRange> GetDateRangesForPeriod(DateTime start, DateTime end, int childId,
        int eventForExclude)
    {
        var startUtc = start.DateToUtc();
        var endUtc = end.DateToUtc();

        // Unlike GetEventsByPeriod there is no widening here, and an event without an end becomes
        // a zero-length range at its start.
        var all = Table().Where(x => x.ChildId == childId && x.Id != eventForExclude
                && startUtc <= x.StartDate && x.StartDate <= endUtc)
            .OrderByDescending(x => x.StartDate).Select(ToDto).Select(x =>
                new DateRange(x.StartDate, x.EndDate ?? x.StartDate)).ToArray();

        return all;
    }

    /// <inheritdoc />
    public void CreateEvent(int childId, int categoryId)
    {
        var item = new EventDto
        {
            ChildId = childId,
            CategoryId = categoryId,
            StartDate = NodaTimeHelper.Now.RoundDate(),
            StartOffset = TimeZoneHelper.SelectedTimeZone,
        };

        AddOrUpdate(item);
    }

    /// <inheritdoc />
    public override EventDto ToDto(SleepFoodDb db)
    {
        return EventConverter.ToDto(db);
    }

    /// <inheritdoc />
    public override SleepFoodDb ToDb(EventDto dto)
    {
        return EventConverter.ToDb(dto);
    }
}
