/*
 * Code-behind for the time row; its constructor loads the build-time-compiled XAML layout.
 */
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Areas.Events.List.Cells
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EventTimeCell
    {
        public EventTimeCell()
        {
            // Creates the label and separator and applies their bindings; without it the row stays
            // empty.
            InitializeComponent();
        }
    }
}
