/*
 * Code-behind for a list cell whose children and bindings are all declared in its XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Features.Stats.Cells
{
    public partial class StatsForbiddenCell : BabySleepTracker.Infrastructure.Controls.Layouts.StackLayoutWithTap
    {
        public StatsForbiddenCell()
        {
            // Builds the XAML-declared children and bindings; without this call the cell stays
            // empty.
            InitializeComponent ();
        }
    }
}
