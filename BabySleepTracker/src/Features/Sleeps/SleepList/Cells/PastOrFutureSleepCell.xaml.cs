/*
 * Code-behind for the compiled XAML cell; all layout and bindings are declared in markup.
 */
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Features.Sleeps.SleepList.Cells
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PastOrFutureSleepCell
    {
        public PastOrFutureSleepCell()
        {
            // Builds the XAML-declared controls, so the cell shows nothing without this call.
            InitializeComponent();
        }
    }
}
