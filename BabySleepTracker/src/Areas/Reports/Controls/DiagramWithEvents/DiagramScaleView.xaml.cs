/*
 * Grid hosting a XAML-defined control named ctrl; construction clears its date, and DaysCount
 * forwards a day count to it.
 */
using BabySleepTracker.Infrastructure.Controls;
using Xamarin.Forms;

namespace BabySleepTracker.Areas.Reports.Controls.DiagramWithEvents
{
    public partial class DiagramScaleView : Grid
    {
        public DiagramScaleView()
        {
            InitializeComponent();

            // Must follow InitializeComponent, which creates ctrl from the XAML.
            ctrl.Date = null;
        }

        public int DaysCount
        {
            // Write-only, so the value is kept only in ctrl.
            set => ctrl.DayCount = value;
        }
    }
}
