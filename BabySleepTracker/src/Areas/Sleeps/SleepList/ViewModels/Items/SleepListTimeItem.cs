/*
 * Holds a time offset for a list row and turns it into a clock label on every read.
 */
using System;

namespace BabySleepTracker.Areas.Sleeps.SleepList.ViewModels.Items
{
    public sealed class SleepListTimeItem: SleepListCellItemBase
    {
        private readonly TimeSpan _time;

        public SleepListTimeItem(TimeSpan time)
        {
            _time = time;
        }

        /// <summary>
        /// Any offset of 24 hours or more is shown as the fixed 24:00 label instead of being formatted.
        /// </summary>
        public string TimeString => _time >= TimeSpan.FromHours(24) ? "24:00" : _time.ToString(TimeFormats.HHmmTimeSpan);
    }
}
