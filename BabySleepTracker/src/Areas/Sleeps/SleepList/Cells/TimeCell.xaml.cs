/*
 * Grid cell whose label and separator are defined in its compiled XAML markup.
 */
using BabySleepTracker.Infrastructure.Helpers;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Areas.Sleeps.SleepList.Cells
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TimeCell : Grid
    {
        public TimeCell()
        {
            // Creates the XAML children and their bindings; without it the cell stays empty.
            InitializeComponent();
        }
    }
}
