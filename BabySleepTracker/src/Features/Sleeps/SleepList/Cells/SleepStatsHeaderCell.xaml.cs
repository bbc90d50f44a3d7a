/*
 * Code-behind that only loads the paired XAML layout for this header row.
 */
using Xamarin.Forms;

namespace BabySleepTracker.Features.Sleeps.SleepList.Cells
{
    public partial class SleepStatsHeaderCell : StackLayout
    {
        public SleepStatsHeaderCell()
        {
            // Builds the title label and both view buttons declared in XAML.
            InitializeComponent();
        }
    }
}
