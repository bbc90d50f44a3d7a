/*
 * Holds a whole-number popup input as text, seeded by Init from a config value with optional
 * bounds. The decrease and increase commands parse the text, step it by one within the bounds and
 * write it back. Each Input write notifies IsModified, which reports whether the text passes the
 * digit, parse and bound checks. GetResult parses Input, so it expects text that passes those
 * checks.
 */
using System.Linq;
using System.Windows.Input;
using BabySleepTracker.Features.Popups.Models;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.ViewModels;

namespace BabySleepTracker.Features.Popups.Common
{
    public sealed class IntInputPopupViewModel : PopupViewModelBase<int>
    {
        private string _input = "0";
        private int _original;
        private int? _min;
        private int? _max;

        public void Init(IntInputPopupConfig config)
        {
            _original = config.Value;
            Input = config.Value.ToString();
            _min = config.Min;
            _max = config.Max;
        }

        /// <summary>
        /// int.Parse throws on empty or non-numeric text.
        /// </summary>
        public override int GetResult() => int.Parse(Input);

        /// <summary>
        /// Reports whether the current text is valid rather than whether it differs from the
        /// starting value.
        /// </summary>
        public override bool IsModified => IsValid();

        public ICommand DecreaseCommand => CommandHelper.Create(OnDecrease);

        public ICommand IncreaseCommand => CommandHelper.Create(OnIncrease);

        private void OnDecrease()
        {
            if (!int.TryParse(Input, out var value))
            {
                return;
            }
            // Steps down only if the result stays at or above the minimum, so with min 1 and value
            // 1 the text stays 1.
            if (_min.HasValue && value - 1 >= _min)
            {
                value--;
            }
            else if (!_min.HasValue)
            {
                value--;
            }

            Input = value.ToString();
        }

        private void OnIncrease()
        {
            if (!int.TryParse(Input, out var value))
            {
                return;
            }
            if (_max.HasValue && value + 1 <= _max)
            {
                value++;
            }
            else if (!_max.HasValue)
            {
                value++;
            }

            Input = value.ToString();
        }
        
        public string Input
        {
            get => _input;
            set
            {
                SetProperty(ref _input, value);
                // IsModified is computed from Input, so bindings to it need this notification.
                OnPropertyChanged(nameof(IsModified));
            }
        }

        private bool IsValid()
        {
            var isValid = !string.IsNullOrWhiteSpace(Input);
            if (isValid)
            {
                // Only digit characters pass, so a leading minus or plus sign makes the text
                // invalid even when the bounds allow negatives.
                isValid = Input.All(char.IsDigit);
            }

            var intValue = 0;
            if (isValid)
            {
                isValid = int.TryParse(Input, out intValue);
            }

            if (_min.HasValue && isValid)
            {
                isValid = _min.Value <= intValue;
            }

            if (_max.HasValue && isValid)
            {
                isValid = intValue <= _max.Value;
            }

            return isValid;
        }
    }
}
