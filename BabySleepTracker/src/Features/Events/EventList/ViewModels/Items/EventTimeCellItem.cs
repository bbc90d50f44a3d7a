/*
 * Row model for a time marker in the event list; the time is formatted once through
 * I18nHelper.Time when the item is created.
 */
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.ViewModels.Items.Base;
using System;

namespace BabySleepTracker.Features.Events.EventList.ViewModels.Items
{
    public sealed class EventTimeCellItem : CellItemBase
    {
        public EventTimeCellItem(TimeSpan time)
        {
            TimeString = I18nHelper.Time(time);
        }

        public string TimeString { get; }
    }
}
