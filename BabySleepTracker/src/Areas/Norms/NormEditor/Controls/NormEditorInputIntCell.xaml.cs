/*
 * Code-behind for a Grid-based norm editor cell whose layout is defined in XAML, compiled at build
 * time.
 */
using BabySleepTracker.Areas.Norms.NormEditor.ViewModels.Items;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Areas.Norms.NormEditor.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NormEditorInputIntCell : Grid
    {
        public NormEditorInputIntCell()
        {
            // Builds the XAML-declared children; without this call the grid stays empty.
            InitializeComponent();
        }
    }
}
