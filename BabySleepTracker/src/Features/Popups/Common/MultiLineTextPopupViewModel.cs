/*
 * Holds the popup's editable text and remembers the value it started with. IsModified compares the
 * two, and the result handed back is the trimmed text.
 */
using System;
using System.Windows.Input;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.ViewModels;

namespace BabySleepTracker.Features.Popups.Common
{
    public sealed class MultiLineTextPopupViewModel : PopupViewModelBase<string>
    {
        private string _originalString;

        public override string GetResult()
        {
            // Whitespace-only text comes back as an empty string.
            return this.Text?.Trim();
        }

        public void Init(string text)
        {
            // Null becomes empty for both fields, so a fresh popup starts unmodified.
            this._originalString = text ?? string.Empty;
            this.Text = text ?? string.Empty;
        }

        private string _text;
        public string Text
        {
            get => _text;
            set
            {
                SetProperty(ref _text, value);
                // IsModified is computed rather than stored, so it must be re-announced on every
                // edit.
                OnPropertyChanged(nameof(IsModified));
            }
        }

        public ICommand ClearCommand => CommandHelper.Create(OnClear);
        private void OnClear()
        {
            Text = string.Empty;
        }

        /// <summary>
        /// This compares untrimmed text, so "a " counts as modified against "a" even though both
        /// trim to "a".
        /// </summary>
        public override bool IsModified => !string.Equals(_originalString, Text);
    }
}
