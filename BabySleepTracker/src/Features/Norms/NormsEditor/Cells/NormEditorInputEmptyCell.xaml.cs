/*
 * Code-behind that only loads the XAML-defined tappable "Add" box bound to its list item.
 */
using BabySleepTracker.Features.Norms.Editor.ViewModels.Items;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Features.Norms.NormsEditor.Cells
{
    public partial class NormEditorInputEmptyCell : ContentView
    {
        public NormEditorInputEmptyCell()
        {
            // Without this call the cell renders nothing and its bindings never attach.
            InitializeComponent();
        }
    }
}
