/*
 * Partial code-behind whose constructor only calls InitializeComponent to build the cell's
 * XAML-defined view.
 */
using BabySleepTracker.Features.Notes.List.ViewModels;

namespace BabySleepTracker.Features.Notes.List.Cells
{
    public partial class DayNoteCell
    {
        public DayNoteCell()
        {
            InitializeComponent();
        }
    }
}
