/*
 * Code-behind for the no-data statistics tile declared in the paired XAML.
 */
namespace BabySleepTracker.Features.Stats.Cells
{
    public partial class StatsEmptyCell
    {
        public StatsEmptyCell()
        {
            // Creates the XAML children; bindings resolve once a StatsEmptyCellItem becomes
            // BindingContext.
            InitializeComponent();
        }
    }
}
