/*
 * Returns the event cells for a child on a date, filtered by the category ids passed as params.
 */
using System;
using System.Collections.Generic;
using BabySleepTracker.Infrastructure.ViewModels.Items.Base;

namespace BabySleepTracker.Infrastructure.Services;

public interface IEventService
{
    IReadOnlyCollection<CellItemBase> GetEventsList(DateTime date, int childId, params int[] allowedCategoryIds);
}
