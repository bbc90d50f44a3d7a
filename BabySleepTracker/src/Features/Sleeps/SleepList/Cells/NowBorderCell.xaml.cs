/*
 * Code-behind for the row whose XAML draws the line and time badge; the time is bound once, so it
 * never refreshes.
 */
using BabySleepTracker.Features.Sleeps.SleepList.ViewModels.Items;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Features.Sleeps.SleepList.Cells
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NowBorderCell : Grid
    {
        public NowBorderCell()
        {
            // Builds the compiled XAML children; without this call the row renders empty.
            InitializeComponent();
        }
    }
}
