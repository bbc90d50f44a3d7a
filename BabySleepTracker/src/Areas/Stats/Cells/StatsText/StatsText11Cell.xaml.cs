/*
 * Code-behind for a statistics cell whose layout and bindings come from XAML.
 */
using BabySleepTracker.Areas.Stats.Cells.Base;

namespace BabySleepTracker.Areas.Stats.Cells.StatsText
{
    public partial class StatsText11Cell : StatsCellBase
    {
        public StatsText11Cell()
        {
            // Builds the XAML children, which bind to a StatsTextCellItem.
            InitializeComponent();
        }
    }
}
