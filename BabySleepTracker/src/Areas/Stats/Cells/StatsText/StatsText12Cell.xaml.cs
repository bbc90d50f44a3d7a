/*
 * Code-behind for the twelve-value stats card; its layout and bindings are declared in the paired
 * XAML.
 */
using BabySleepTracker.Areas.Stats.Cells.Base;

namespace BabySleepTracker.Areas.Stats.Cells.StatsText
{
    public partial class StatsText12Cell : StatsCellBase
    {
        public StatsText12Cell()
        {
            // Builds the XAML-declared header, widgets and separator and attaches their bindings.
            InitializeComponent();
        }
    }
}
