/*
 * Code-behind for a stats card whose children, bindings and tap command all come from the compiled
 * XAML markup.
 */
using BabySleepTracker.Areas.Stats.Cells.Base;
using BabySleepTracker.Areas.Stats.ViewModels.Items;
using BabySleepTracker.Infrastructure.Controls.Layouts;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Areas.Stats.Cells.StatsText
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StatsText7Cell : StatsCellBase
    {
        /// <summary>
        /// InitializeComponent builds that markup's children and bindings; without it the cell
        /// stays empty.
        /// </summary>
        public StatsText7Cell() => InitializeComponent();
    }
}
