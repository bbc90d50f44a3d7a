/*
 * Code-behind for the statistics card; its XAML binds once to a StatsTextCellItem, except
 * favourites and padding.
 */
using BabySleepTracker.Areas.Stats.Cells.Base;
using BabySleepTracker.Areas.Stats.ViewModels.Items;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Areas.Stats.Cells.StatsText
{
    public partial class StatsText9Cell : StatsCellBase
    {
        public StatsText9Cell()
        {
            // Builds the header, rows, footer and separator declared in XAML.
            InitializeComponent();
        }
    }
}
