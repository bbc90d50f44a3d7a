/*
 * A popup view model whose result is always true and which always reports itself as modified.
 */
using BabySleepTracker.Infrastructure.ViewModels;

namespace BabySleepTracker.Areas.Popups.Common;

public sealed class ErrorPopupViewModel : PopupViewModelBase<bool>
{
    public override bool GetResult()
        => true;

    public override bool IsModified => true;

    #region Methods

    public ErrorPopupViewModel()
    { }

    #endregion
}
