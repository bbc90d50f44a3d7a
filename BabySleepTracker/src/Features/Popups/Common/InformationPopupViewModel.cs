/*
 * Informational popup whose result is always true and which always reports itself modified.
 */
using BabySleepTracker.Infrastructure.ViewModels;

namespace BabySleepTracker.Features.Popups.Common;

public sealed class InformationPopupViewModel : PopupViewModelBase<bool>
{
    public override bool GetResult()
    {
        return true;
    }

    public override bool IsModified => true;
}
