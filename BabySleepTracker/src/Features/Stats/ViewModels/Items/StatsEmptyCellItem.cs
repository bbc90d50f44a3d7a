/*
 * Title-only item; the selector shows it with the empty cell if it passes the permission check.
 */
namespace BabySleepTracker.Features.Stats.ViewModels.Items
{
    public sealed class StatsEmptyCellItem : StatsCellItemBase
    {
        public StatsEmptyCellItem(string title) : base(title)
        {
        }
    }
}
