/*
 * Code-behind for a row view whose layout and bindings come from its markup, loaded when
 * constructed.
 */
using BabySleepTracker.Infrastructure.Controls.Borders;
using BabySleepTracker.Infrastructure.Controls.Layouts;
using Xamarin.Forms;

namespace BabySleepTracker.Areas.Sleeps.SleepList.Cells
{
    public partial class PlanningSleepCell : ContentView
    {
        public PlanningSleepCell()
        {
            // Builds the markup's element tree; without this call the row shows nothing.
            InitializeComponent();
        }
    }
}
