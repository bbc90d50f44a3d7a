using BabySleepTracker.Areas.TimeCalc.ViewModels.Items;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Areas.TimeCalc.Cells
{
    public partial class TimeCalcButtonCell : Grid
    {
        /// <summary>
        /// default constructor.
        /// </summary>
        public TimeCalcButtonCell()
            => InitializeComponent();
    }
}
