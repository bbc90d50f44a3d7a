using System;
using System.Windows.Input;
using BabySleepTracker.Features.Norms.Editor.Models;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.ViewModels.Items.Base;

namespace BabySleepTracker.Features.Norms.Editor.ViewModels.Items
{
    /// <summary>
    /// One duration norm: its minimum and maximum. The input is valid when both are set, above zero
    /// and the maximum is not below the minimum.
    /// </summary>
    public sealed class NormEditorInputTimeCellItem : CellItemBase, INormCellItem
    {
        private TimeSpan? _minValue;
        private TimeSpan? _maxValue;

        public NormEditorInputTimeCellItem(NormInputTypeEnum inputType, TimeSpan? minValue, TimeSpan? maxValue)
        {
            InputType = inputType;
            _minValue = minValue;
            _maxValue = maxValue;
        }

        public NormInputTypeEnum InputType { get; }

        public string Text => L10nHelper.GetNormLocalization(InputType);

        /// <summary>
        /// Set by the editor; it takes this item as its parameter.
        /// </summary>
        public ICommand RemoveCommand { get; set; }

        public TimeSpan? MinValue
        {
            get => _minValue;
            set
            {
                if (SetProperty(ref _minValue, value))
                    OnPropertyChanged(nameof(IsMaxValueValid));
            }
        }

        public TimeSpan? MaxValue
        {
            get => _maxValue;
            set
            {
                if (SetProperty(ref _maxValue, value))
                    OnPropertyChanged(nameof(IsMaxValueValid));
            }
        }

        public bool IsMaxValueValid => MinValue is null || MaxValue is null || MaxValue >= MinValue;

        public bool IsUserInputValid => MinValue > TimeSpan.Zero && MaxValue > TimeSpan.Zero && IsMaxValueValid;
    }
}
