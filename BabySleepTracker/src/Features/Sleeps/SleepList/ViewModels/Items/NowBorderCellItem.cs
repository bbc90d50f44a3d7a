/*
 * Marks the present moment in the list; its label formats the current clock time and day on each
 * read.
 */
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.ViewModels.Items.Base;

namespace BabySleepTracker.Features.Sleeps.SleepList.ViewModels.Items
{
    public sealed class NowBorderCellItem : CellItemBase
    {
        public string CurrentTimeStamp => $"{I18nHelper.Time(NodaTimeHelper.Now)}, {I18nHelper.DayMonthFull(NodaTimeHelper.Now)}";
    }
}
