/*
 * Code-behind for the compiled time-heading row markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Features.Sleeps.SleepList.Cells
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SleepListTimeCell : Grid
    {
        public SleepListTimeCell()
        {
            // The label sits over the divider in the same cell, and its page-coloured background
            // hides the line behind the text.
            InitializeComponent();
        }
    }
}
