/*
 * Code-behind for a grid row whose controls come from its XAML.
 */
using Xamarin.Forms;

namespace BabySleepTracker.Areas.Norms.NormEditor.Cells
{
    public partial class NormEditorInputTimeCell : Grid
    {
        public NormEditorInputTimeCell()
        {
            // Without this call the row shows nothing.
            InitializeComponent();
        }
    }
}
