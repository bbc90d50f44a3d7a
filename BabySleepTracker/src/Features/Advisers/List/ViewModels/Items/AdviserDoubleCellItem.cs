/*
 * Holds two adviser cells shown side by side in one row; RightCell is null when an odd adviser
 * count leaves the last one without a pair.
 */
using BabySleepTracker.Infrastructure.ViewModels.Items.Base;

namespace BabySleepTracker.Features.Advisers.List.ViewModels.Items
{
    public sealed class AdviserDoubleCellItem : CellItemBase
    {
        public AdviserDoubleCellItem( AdviserCellItem left, AdviserCellItem right )
        {
            LeftCell  = left ;
            RightCell = right ;
        }

        public AdviserCellItem LeftCell  { get ; }
        public AdviserCellItem RightCell { get ; }
    }
}
