using System.Collections.Generic;
using System.Windows.Input;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.ViewModels.Items.Base;

namespace BabySleepTracker.Infrastructure.Controls.Stats.Models
{
    /// <summary>
    /// One row of stats tiles; each tile sits in the grid column given by its Index.
    /// </summary>
    public sealed class MultiStatsCellItem : CellItemBase
    {
        public MultiStatsCellItem(IReadOnlyList<SingleStatsCellItem> stats)
        {
            Stats = stats;
        }

        public IReadOnlyList<SingleStatsCellItem> Stats { get; }

        /// <summary>
        /// Gives every tile of the row the same tap command.
        /// </summary>
        public void SetCommand(ICommand command)
        {
            foreach (var item in Stats)
                item.TapCommand = command;
        }

        protected override int LeftRight => DeviceHelper.IsPhone ? 8 : DeviceHelper.IsPortrait ? 32 : 48;
    }
}
