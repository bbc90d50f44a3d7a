/*
 * Header item listing each calendar day of a range; always allowed for every user, with smaller
 * top spacing than other items.
 */
using BabySleepTracker.Infrastructure.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace BabySleepTracker.Features.Stats.ViewModels.Items
{
    public sealed class StatsDatesCellItem : StatsCellItemBase
    {
        public StatsDatesCellItem(DateTime start, DateTime end) : base(string.Empty)
        {
            var dates = new List<DateTime>();
            // Both ends are included and the start's time of day is kept: the 1st to the 3rd gives
            // three dates, and an end before the start gives none.
            for (var d = start; d <= end; d = d.AddDays(1))
                dates.Add(d);

            Dates = new ObservableCollection<DateTime>(dates);
        }

        public ObservableCollection<DateTime> Dates { get; }

        public override bool IsAllowedForUser => true;

        protected override int Top => DeviceHelper.OnIdiom(4, 6);

        protected override int LeftRight => DeviceHelper.OnIdiom(8, 12);

        protected override int Bottom => 0;
    }
}
