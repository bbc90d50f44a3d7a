/*
 * Popup view model whose result is always true and which always reports itself modified.
 */
using BabySleepTracker.Infrastructure.ViewModels;

namespace BabySleepTracker.Features.Popups.Common;

public sealed class ErrorPopupViewModel : PopupViewModelBase<bool>
{
   public override bool GetResult() => true;

   public override bool IsModified => true;
}
