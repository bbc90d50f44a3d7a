/*
 * Code-behind for the full-width bar statistics cell, whose layout and bindings all live in its
 * markup.
 */
using BabySleepTracker.Features.Stats.Cells.Base;

namespace BabySleepTracker.Features.Stats.Cells.StatsBar
{
    public partial class StatsFullBarCell : StatsCellBase
    {
        public StatsFullBarCell()
        {
            // Builds the header, chart, comparison, median and divider controls declared in the
            // markup.
            InitializeComponent();
        }
    }
}
