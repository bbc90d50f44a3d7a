/*
 * Code-behind whose constructor builds the compiled XAML row, which binds to a PhoneHeaderItem.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Areas.Sleeps.SleepList.Cells
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SleepStatsHeaderCell : StackLayout
    {
        public SleepStatsHeaderCell()
        {
            // Without this call the layout stays empty.
            InitializeComponent();
        }
    }
}
