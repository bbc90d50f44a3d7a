/*
 * Code-behind for the sleep row; all content and taps come from SleepCellItem bindings in markup.
 */
using Xamarin.Forms;

namespace BabySleepTracker.Features.Sleeps.SleepList.Cells
{
    using ViewModels.Items;
    using BabySleepTracker.Infrastructure.Controls.Borders;
    using BabySleepTracker.Infrastructure.Helpers;

    public partial class PresentSleepCell : ContentView
    {
        public PresentSleepCell()
        {
            // Builds the markup tree; the row adds no logic of its own.
            InitializeComponent();
        }

    }
}
