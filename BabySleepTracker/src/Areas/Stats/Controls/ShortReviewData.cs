/*
 * Holds the list of short-review cell items, one per row, as a settable list.
 */
using System.Collections.Generic;
using BabySleepTracker.Areas.Stats.ViewModels.Items;

namespace BabySleepTracker.Areas.Stats.Controls
{
    public sealed class ShortReviewData
    {
        public List<ShortReviewCellItemBase> Rows { get; set; }
    }
}
