/*
 * Code-behind that loads the cell's XAML-defined label and delete button.
 */
namespace BabySleepTracker.Infrastructure.Widgets.Cells
{
    public partial class SelectableCellWithDelete : Borders.InputBorder
    {
        public SelectableCellWithDelete()
        {
            // Without this call the cell has no label or button.
            InitializeComponent();
        }
    }
}
