/*
 * Title-only item; which cell it gets still depends on the base permission check.
 */
namespace BabySleepTracker.Features.Stats.ViewModels.Items
{
    public sealed class StatsForbiddenCellItemBase : StatsCellItemBase
    {
        public StatsForbiddenCellItemBase(string title) : base(title)
        {
        }
    }
}
