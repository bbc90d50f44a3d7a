/*
 * Creates the wake-period cell's view from its compiled XAML layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Features.Sleeps.SleepList.Cells
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WakeCell : ContentView
    {
        public WakeCell()
        {
            // Builds the label and its one-time bindings declared in XAML.
            InitializeComponent();
        }
    }
}
