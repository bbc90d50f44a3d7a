/*
 * Constructs the event row grid from its paired markup layout.
 */
using Xamarin.Forms;

namespace BabySleepTracker.Areas.Events.List.Cells
{
    public partial class EventCell : Grid
    {
        public EventCell()
        {
            // Child views declared in markup exist only after this call.
            InitializeComponent();
        }
    }
}
