/*
 * Shared state for sleep and wake list rows: a start, an optional end, a night flag and a time
 * state. Duration and the past or future flags are derived from these on each read.
 */
using System;
using BabySleepTracker.Areas.Sleeps.SleepList.Models;
using BabySleepTracker.Models.Enums;
using BabySleepTracker.Data.Infrastructure.Helpers;
using Xamarin.Forms;

namespace BabySleepTracker.Areas.Sleeps.SleepList.ViewModels.Items
{
    public abstract class SleepOrWakeCellItemBase: SleepListCellItemBase, ISleepOrWake
    {
        public DateTime Start { get; protected set; }
        public DateTime? End { get; protected set; }
        
        public bool IsNight { get; set; }
        public TimeSpan Duration => TimeSpanHelper.GetDuration(Start, End);

        public TimeStateEnum TimeState { get; set; }

        public bool IsPast => TimeState == TimeStateEnum.Past;

        public bool IsFuture => TimeState == TimeStateEnum.Future;

        /// <summary>
        /// Base rows show empty text, and the same instance is returned on every read unless a
        /// subclass overrides it.
        /// </summary>
        public virtual FormattedString DurationFormattedText { get; } = new FormattedString();
    }
}
