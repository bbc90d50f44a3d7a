/*
 * View model for one "+" or "-" button cell in the time calculator list. It shares the
 * ITimeCalcItem type with TimeCalcItem, holds whether it adds or subtracts, and raises a change
 * notification when that choice changes.
 */
using System.Windows.Input;
using BabySleepTracker.Infrastructure.ViewModels.Items.Base;

namespace BabySleepTracker.Features.TimeCalc.ViewModels.Items
{
    /// <summary>
    /// ViewModel для кнопок "+"\"-".
    /// </summary>
    public sealed class TimeCalcButtonItem : CellItemBase, ITimeCalcItem
    {
        private bool _isAddition;

        public TimeCalcButtonItem(
            bool isAddition,
            ICommand tapCommand)
        {
            IsAddition = isAddition;
            // TapCommand is not declared in this class, so it is inherited from CellItemBase; the
            // command to run on tap is fixed when the item is built.
            TapCommand = tapCommand;
        }

        /// <summary>
        /// Добавление или вычинатние.
        /// </summary>
        public bool IsAddition
        {
            get => _isAddition;
            set => SetProperty(ref _isAddition, value);
        }
    }
}
