/*
 * Holds a single bindable flag saying whether a time-calculator button adds or subtracts, plus the
 * tap command inherited from CellItemBase.
 */
using System.Windows.Input;
using BabySleepTracker.Infrastructure.ViewModels.Items.Base;

namespace BabySleepTracker.Areas.TimeCalc.ViewModels.Items
{
    public sealed class TimeCalcButtonItem : CellItemBase, ITimeCalcItem
    {
        #region --Private fields--

        private bool _isAddition;

        #endregion

        #region --Constructor--

        public TimeCalcButtonItem(bool isAddition, ICommand tapCommand)
        {
            IsAddition = isAddition;
            TapCommand = tapCommand;
        }

        #endregion

        #region --Public properties--

        /// <summary>
        /// SetProperty raises change notification, so a bound view can switch the button's look
        /// when the operation is changed after construction.
        /// </summary>
        public bool IsAddition { get => _isAddition; set => SetProperty(ref _isAddition, value); }

        #endregion
    }
}
