/*
 * Row that carries a single time value for the event list; it holds only the TimeSpan it was
 * created with.
 */
using System;
using BabySleepTracker.Infrastructure.ViewModels.Items.Base;

namespace BabySleepTracker.Areas.Events.List.ViewModels.Items
{
    public sealed class EventTimeCellItem : CellItemBase
    {
        public EventTimeCellItem(TimeSpan time)
        {
            Time = time;
        }

        public TimeSpan Time { get; }
    }
}
