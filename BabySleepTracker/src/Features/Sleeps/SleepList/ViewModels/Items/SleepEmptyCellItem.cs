/*
 * Placeholder cell for a day with no sleeps, carrying one fixed message set in the constructor.
 */
using BabySleepTracker.Infrastructure.ViewModels.Items.Base;

namespace BabySleepTracker.Features.Sleeps.SleepList.ViewModels.Items
{
    public sealed class SleepEmptyCellItem : SleepListCellItemBase
    {
        public SleepEmptyCellItem()
        {
            Text = "В этот день Вы не добавляли сны";
        }

        public string Text { get; }
    }
}
