/*
 * Code-behind that only builds the row from its XAML layout.
 */
using Xamarin.Forms;

namespace BabySleepTracker.Features.TimeCalc.Cells
{
    public partial class TimeCalcCell : ContentView
    {
        public TimeCalcCell()
        {
            // Creates the XAML-declared controls; without it the view stays empty.
            InitializeComponent();
        }
    }
}
