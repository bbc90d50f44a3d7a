/*
 * Informational popup whose result is always true, whatever the user does.
 */
using BabySleepTracker.Infrastructure.ViewModels;

namespace BabySleepTracker.Areas.Popups.Common
{
    public sealed class InformationPopupViewModel : PopupViewModelBase<bool>
    {
        public override bool GetResult()
        {
            return true;
        }

        /// <summary>
        /// Always reports a modification, regardless of any popup state.
        /// </summary>
        public override bool IsModified => true;
    }
}
