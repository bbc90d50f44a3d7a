/*
 * Row item for the time calculator: it holds an optional entered time and an optional running
 * subtotal, and exposes the subtotal as display text that refreshes whenever the subtotal changes.
 */
using System;
using System.Windows.Input;
using BabySleepTracker.Data.Infrastructure.Helpers;
using BabySleepTracker.Data.Models.Enum;
using BabySleepTracker.Infrastructure.ViewModels.Items.Base;

namespace BabySleepTracker.Areas.TimeCalc.ViewModels.Items
{
    public sealed class TimeCalcItem : CellItemBase, ITimeCalcItem
    {
        #region --Private fields--

        private TimeSpan? _time;
        private TimeSpan? _subTotal;

        #endregion

        #region --Constructor--

        public TimeCalcItem(TimeSpan? time, ICommand tapCommand)
        {
            Time = time;
            TapCommand = tapCommand;
        }

        #endregion

        #region --Public properties--

        public TimeSpan? Time { get => _time; set => SetProperty(ref _time, value); }

        public TimeSpan? SubTotal
        {
            get => _subTotal;
            set
            {
                SetProperty(ref _subTotal, value);
                // SubTotalString has no setter of its own, so without this call a bound label
                // would keep showing the old subtotal.
                OnPropertyChanged(nameof(SubTotalString));
            }
        }

        /// <summary>
        /// A null subtotal shows as an empty string, so a row with no total yet shows no text.
        /// </summary>
        public string SubTotalString => SubTotal.HasValue is false ? string.Empty : SubTotal.Value.ToSumString("");

        #endregion
    }
}
