/*
 * Code-behind for a two-row grid cell whose compiled XAML binds a date label and a tappable note
 * box to a NoteCellItem.
 */
using BabySleepTracker.Areas.DayNotes.List.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Areas.DayNotes.List.Cells
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DayNoteCell : Grid
    {
        public DayNoteCell()
        {
            // Builds the XAML tree; Date, Text and TapCommand use OneTime bindings, so they are
            // read once per BindingContext and later changes to them are not shown.
            InitializeComponent();
        }
    }
}
