/*
 * Code-behind that loads the markup-declared header, bar row, summaries and divider.
 */
using BabySleepTracker.Features.Stats.Cells.Base;

namespace BabySleepTracker.Features.Stats.Cells.StatsBar
{
  public partial class StatsShortBarCell : StatsCellBase
  {
    public StatsShortBarCell()
    {
      InitializeComponent();
    }
  }
}
