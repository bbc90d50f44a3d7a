/*
 * Code-behind for a stack layout cell that shows a seven-date widget above a separator line.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Areas.Stats.Cells.StatsDates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StatsDates7Cell : StackLayout
    {
        public StatsDates7Cell()
        {
            // Builds the XAML children; the Dates binding is OneTime, so later Dates changes are
            // not shown.
            InitializeComponent();
        }

    }
}
