/*
 * Cell item whose CurrentTimeStamp formats the current moment as "HH:mm, dd MMMM", recomputed on
 * every read.
 */
using BabySleepTracker.Data.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.ViewModels.Items.Base;

namespace BabySleepTracker.Areas.Sleeps.SleepList.ViewModels.Items
{
    public sealed class NowBorderCellItem : CellItemBase
    {
        public string CurrentTimeStamp => NodaTimeHelper.Now.ToString("HH:mm, dd MMMM");
    }
}
