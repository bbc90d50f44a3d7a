/*
 * Grid whose entire layout is defined in its paired XAML.
 */
using Xamarin.Forms;

namespace BabySleepTracker.Areas.Events.List.Cells
{
    public partial class EventCell : Grid
    {
        public EventCell()
        {
            // Builds the XAML-declared child views; they are unset before this.
            InitializeComponent();
        }
    }
}
