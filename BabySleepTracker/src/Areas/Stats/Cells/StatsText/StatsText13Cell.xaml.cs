/*
 * Code-behind for a stats card; its layout and item bindings come from the paired XAML.
 */
using BabySleepTracker.Areas.Stats.Cells.Base;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Areas.Stats.Cells.StatsText
{
    [XamlFilePath("Areas/Stats/Cells/StatsText/StatsText13Cell.xaml")]
    public partial class StatsText13Cell : StatsCellBase
    {
        public StatsText13Cell()
        {
            // Builds the XAML-declared children and bindings; without it the cell shows nothing.
            InitializeComponent();
        }
    }
}
