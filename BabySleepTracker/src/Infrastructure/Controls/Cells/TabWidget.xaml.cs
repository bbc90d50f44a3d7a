/*
 * TabWidget is a StackLayoutWithTap subclass whose contents are defined in its companion XAML
 * file.
 */
using BabySleepTracker.Infrastructure.Controls.Layouts;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Interfaces;
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Controls.Cells
{
    public partial class TabWidget : StackLayoutWithTap
    {
        public TabWidget()
        {
            // Loads the XAML-declared children; without this call the widget has no content.
            InitializeComponent();
        }
    }
}
