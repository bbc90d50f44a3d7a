/*
 * Backs a popup that edits one line of text: Init stores the starting value, each Text change also
 * announces IsModified, and GetResult returns the trimmed text.
 */
using System;
using System.Windows.Input;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.ViewModels;

namespace BabySleepTracker.Areas.Popups.Common
{
	public sealed class SingleLineTextPopupViewModel : PopupViewModelBase<string>
	{
		private string? _originalString;

		public override string? GetResult() => Text?.Trim();

		public void Init(string? text)
		{
			_originalString = text ?? string.Empty;
			Text = text ?? string.Empty;
		}

		public ICommand ClearCommand => CommandHelper.Create(OnClear);

		private void OnClear()
		{
			Text = string.Empty;
		}

		#region Text

		private string? _text;

		public string? Text
		{
			get => _text;
			set
			{
				SetProperty(ref _text, value);
				// IsModified is computed rather than stored, so its change must be raised by hand.
				OnPropertyChanged(nameof(IsModified));
			}
		}

		#endregion Text

		#region IsModified

		/// <summary>
		/// Compares the untrimmed text, so original "a" and Text "a " count as modified even though
		/// GetResult returns "a".
		/// </summary>
		public override bool IsModified => !string.Equals(_originalString, Text);

		#endregion IsModified
	}
}
