using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.ViewModels.Items.Base;
using BabySleepTracker.Models.Common.Stats.Base;
using BabySleepTracker.Models.Common.Stats.StatsValues;

namespace BabySleepTracker.Infrastructure.Controls.Stats.Models
{
    /// <summary>
    /// One stats tile or row: the title and value of one calculated stat. Index is the tile's slot
    /// in its row when it sits in a MultiStatsCellItem.
    /// </summary>
    public sealed class SingleStatsCellItem : CellItemBase
    {
        public SingleStatsCellItem(IStats inner)
        {
            Inner = inner;
        }

        public IStats Inner { get; }

        public string Text => Inner.Text;

        public IStatsValue StatsValue => Inner.StatsValue;

        protected override int LeftRight => DeviceHelper.IsPhone ? 8 : DeviceHelper.IsPortrait ? 32 : 48;
    }
}
