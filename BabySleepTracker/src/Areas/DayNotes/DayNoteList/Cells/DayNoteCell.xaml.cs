/*
 * Code-behind for a Grid-based cell whose layout comes from compiled XAML; it adds no behavior of
 * its own beyond building that layout.
 */
using BabySleepTracker.Areas.DayNotes.List.ViewModels;
using BabySleepTracker.Data.Models.Db.DayNotes;
using BabySleepTracker.Infrastructure.Controls.Borders;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using XamarinForms.Core.Controls.Layouts;
using XamarinForms.Core.Controls.Renderers;
using XamarinForms.Core.Helpers;

namespace BabySleepTracker.Areas.DayNotes.DayNoteList.Cells {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DayNoteCell : Grid {
        
        public DayNoteCell() {
            // Builds the child views declared in the markup; without this call the cell is an
            // empty Grid.
            InitializeComponent();
        }
    }
}
