/*
 * Code-behind that only loads the compiled XAML layout for the eight-bar statistics cell.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Areas.Stats.Cells.StatsBar
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StatsBar8Cell : Base.StatsCellBase
    {
        public StatsBar8Cell()
        {
            // Creates the header, chart, comparison, footer and separator children declared in the
            // XAML.
            InitializeComponent();
        }
    }
}
