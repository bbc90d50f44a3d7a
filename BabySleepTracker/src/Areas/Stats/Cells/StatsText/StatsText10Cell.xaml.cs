/*
 * Code-behind for a statistics cell whose layout comes from its compiled XAML.
 */
using BabySleepTracker.Areas.Stats.Cells.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Areas.Stats.Cells.StatsText
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StatsText10Cell : StatsCellBase
    {
        public StatsText10Cell() : base()
        {
            // Builds the children declared in the XAML; without this call the cell stays empty.
            InitializeComponent();
        }
    }
}
