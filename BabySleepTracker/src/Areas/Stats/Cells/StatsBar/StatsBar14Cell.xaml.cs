/*
 * Builds the 14-day bar statistics card from its markup layout.
 */
using BabySleepTracker.Areas.Stats.Cells.Base;

namespace BabySleepTracker.Areas.Stats.Cells.StatsBar
{
    public partial class StatsBar14Cell : StatsCellBase
    {
        public StatsBar14Cell()
        {
            // Without this call, none of the card's child controls or bindings exist.
            InitializeComponent();
        }
    }
}
