/*
 * Code-behind that only loads the XAML layout, compiled at build time; the cell's behaviour comes
 * from its bindings to a StatsTextCellItem.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using BabySleepTracker.Models.Stats.StatsValues;
using BabySleepTracker.Areas.Stats.Cells.Base;
using BabySleepTracker.Areas.Stats.ViewModels.Items;
namespace BabySleepTracker.Areas.Stats.Cells.StatsBar
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StatsBar12Cell : StatsCellBase
    {
        public StatsBar12Cell()
        {
            // Builds the child views and bindings declared in the XAML; without this call the cell
            // would show nothing.
            InitializeComponent();
        }
    }
}
