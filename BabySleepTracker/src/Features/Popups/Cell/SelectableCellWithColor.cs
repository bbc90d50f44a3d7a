/*
 * Code-behind for a selectable popup row; its markup supplies the layout, bindings and tap
 * handling.
 */
using BabySleepTracker.Infrastructure.Controls.Selectors;

namespace BabySleepTracker.Features.Popups.Cell
{
    public partial class SelectableCellWithColor : SelectorLayout
    {
        public SelectableCellWithColor()
        {
            // Builds the markup's child views and bindings.
            InitializeComponent();
        }
    }
}
