/*
 * Code-behind for the empty-list row, whose markup is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Features.Sleeps.SleepList.Cells
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SleepEmptyCell : ContentView
    {
        public SleepEmptyCell()
        {
            // Bindings are OneTime, so later changes to the item aren't shown.
            InitializeComponent();
        }
    }
}
