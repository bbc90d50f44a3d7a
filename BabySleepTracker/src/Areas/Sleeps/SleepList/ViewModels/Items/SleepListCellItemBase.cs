/*
 * Base for sleep-list cells that sets horizontal padding: 8 on phones, otherwise 32 in portrait
 * and 48 in landscape.
 */
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.ViewModels.Items.Base;

namespace BabySleepTracker.Areas.Sleeps.SleepList.ViewModels.Items
{
    public abstract class SleepListCellItemBase : CellItemBase
    {
        protected override int LeftRight => DeviceHelper.IsPhone
            ? 8
            : DeviceHelper.IsPortrait ? 32 : 48;
    }
}
