/*
 * Keeps the editable text for a multi-line text popup and remembers the text it started with.
 * IsModified compares the two, and GetResult returns the trimmed text. Init should run before
 * editing, and it turns null into an empty string.
 */
using System;
using System.Windows.Input;
using BabySleepTracker.Areas.Popups.Models;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.ViewModels;

namespace BabySleepTracker.Areas.Popups.Common;

public sealed class MultiLineTextPopupViewModel : PopupViewModelBase<string>
{
    private string _originalString;
    private string _text;

    public override string GetResult()
    {
        // The result is trimmed, so leading and trailing whitespace is dropped; a null Text gives
        // null.
        return Text?.Trim();
    }

    public void Init(string text)
    {
        _originalString = text ?? string.Empty;

        Text = text ?? string.Empty;
    }

    #region Commands

    public ICommand ClearCommand => CommandHelper.Create(OnClear);

    private void OnClear()
    {
        Text = string.Empty;
    }

    #endregion

    #region Public properties

    public string Text
    {
        get => _text;
        set
        {
            SetProperty(ref _text, value);
            // IsModified is computed from Text, so each set raises a change for it as well.
            OnPropertyChanged(nameof(IsModified));
        }
    }

    /// <summary>
    /// The raw Text is compared, so "a" against "a " counts as modified.
    /// </summary>
    public override bool IsModified => !string.Equals(_originalString, Text);

    #endregion
}
