/*
 * Code-behind for a cell that derives from SelectorLayout and takes its content from the paired
 * XAML.
 */
using BabySleepTracker.Infrastructure.Controls.Selectors;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Areas.Popups.Cell
{
    public partial class SelectableGroupChildCell : SelectorLayout
    {
        public SelectableGroupChildCell()
        {
            // Loads the markup-defined views; without this call the XAML content is never applied.
            InitializeComponent();
        }
    }
}
