/*
 * Code-behind for the empty statistics card; its bindings, tap command and layout all come from
 * the compiled XAML.
 */
using BabySleepTracker.Infrastructure.Controls.Borders;
using BabySleepTracker.Infrastructure.Controls.Layouts;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Areas.Stats.Cells
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StatsEmptyCell : StackLayoutWithTap
    {
        public StatsEmptyCell()
        {
            // Without this call the cell shows nothing.
            InitializeComponent();
        }
    }
}
