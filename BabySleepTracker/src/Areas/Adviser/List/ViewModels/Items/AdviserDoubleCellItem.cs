/*
 * Holds one row of two adviser cells for non-phone layouts; RightCell is null in the last row that
 * AdviserListViewModel builds from an odd number of cells.
 */
using BabySleepTracker.Infrastructure.ViewModels.Items.Base;

namespace BabySleepTracker.Areas.Adviser.List.ViewModels.Items
{
    public sealed class AdviserDoubleCellItem: CellItemBase
    {
        public AdviserDoubleCellItem(AdviserCellItem left, AdviserCellItem right)
        {
            LeftCell = left;
            RightCell = right;
        }

        public AdviserCellItem LeftCell { get; }
        
        public AdviserCellItem RightCell { get; }
    }
}
