/*
 * Code-behind whose constructor builds the plus-or-minus time button cell from its markup.
 */
using Xamarin.Forms;

namespace BabySleepTracker.Features.TimeCalc.Cells
{
    public partial class TimeCalcButtonCell : Grid
    {
        public TimeCalcButtonCell() => InitializeComponent();
    }
}
