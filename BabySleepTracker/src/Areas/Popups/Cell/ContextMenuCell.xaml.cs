/*
 * Code-behind for a popup cell that derives from InputBorderWithTap and adds no behavior beyond
 * its XAML.
 */
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Areas.Popups.Cell
{
    public partial class ContextMenuCell : Infrastructure.Controls.Borders.InputBorderWithTap
    {
        public ContextMenuCell()
        {
            // Loads the paired XAML markup, so its named elements stay null until this call has
            // run.
            InitializeComponent();
        }
    }
}
