/*
 * View model for one time cell in the time calculator list. It holds an optional time value and an
 * optional subtotal. The subtotal is also exposed as display text, formatted by
 * TimeSpanHelper.ToSumString with an empty second argument.
 */
using System;
using System.Windows.Input;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.ViewModels.Items.Base;

namespace BabySleepTracker.Features.TimeCalc.ViewModels.Items
{
    /// <summary>
    /// ViewModel для элемента <see cref="TimeCalc"/>.
    /// </summary>
    public sealed class TimeCalcItem : CellItemBase, ITimeCalcItem
    {
        private TimeSpan? _time;
        private TimeSpan? _subTotal;

        public TimeCalcItem(TimeSpan? time,
            ICommand tapCommand)
        {
            Time = time;
            TapCommand = tapCommand;
        }

        public TimeSpan? Time
        {
            get => _time;
            set => SetProperty(ref _time, value);
        }

        public TimeSpan? SubTotal
        {
            get => _subTotal;
            set
            {
                SetProperty(ref _subTotal, value);
                // SubTotalString is computed and has no setter, so it cannot raise its own change
                // event. Without this line, bound text would stay stale after SubTotal changes. It
                // fires even when SetProperty finds the value unchanged.
                OnPropertyChanged(nameof(SubTotalString));
            }
        }

        /// <summary>
        /// A null subtotal yields an empty string, so the cell shows no text.
        /// </summary>
        public string SubTotalString => SubTotal.HasValue ?
            $"{TimeSpanHelper.ToSumString(SubTotal.Value, "")}" :
            string.Empty;
    }
}
