/*
 * Popup view model whose bool result is always true and which always reports itself as modified.
 */
using BabySleepTracker.Infrastructure.ViewModels;

namespace BabySleepTracker.Features.Popups.Common
{
    public sealed class ConfirmationPopupViewModel : PopupViewModelBase<bool>
    {
        public override bool GetResult()
        {
            return true;
        }

        public override bool IsModified => true;
    }
}
