/*
 * Pairs a title, handed to ShortReviewCellItemBase, with a read-only stats value set once at
 * construction.
 */
using BabySleepTracker.Models.Stats.StatsValues;

namespace BabySleepTracker.Areas.Stats.ViewModels.Items;

public sealed class StatsMedianCellItem : ShortReviewCellItemBase {
    public IStatsValueBase Value {
        get;
    }

    public StatsMedianCellItem(string title, IStatsValueBase value) : base(title) {
        Value = value;
    }
}
