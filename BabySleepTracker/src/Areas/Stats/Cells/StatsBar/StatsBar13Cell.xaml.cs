/*
 * Code-behind for the bar statistics card, whose XAML layout is compiled at build time.
 */
using BabySleepTracker.Areas.Stats.Cells.Base;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Areas.Stats.Cells.StatsBar;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class StatsBar13Cell : StatsCellBase
{
    public StatsBar13Cell()
    {
        // Builds the XAML children; its bindings read from a StatsTextCellItem binding context.
        InitializeComponent();
    }
}
