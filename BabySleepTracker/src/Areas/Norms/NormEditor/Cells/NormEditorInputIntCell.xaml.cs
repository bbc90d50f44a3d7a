/*
 * Code-behind that only loads the compiled XAML layout; the displayed values, commands and error
 * colour all come from bindings checked against NormEditorInputIntCellItem.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using BabySleepTracker.Areas.Norms.NormEditor.ViewModels.Items;

namespace BabySleepTracker.Areas.Norms.NormEditor.Cells
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NormEditorInputIntCell : Grid
    {
        public NormEditorInputIntCell()
        {
            // Without this call the grid stays empty, with no child views and no bindings.
            InitializeComponent();
        }
    }
}
