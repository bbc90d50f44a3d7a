/*
 * Code-behind for the seven-bar stats card; its layout and data bindings are declared in the
 * compiled markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Areas.Stats.Cells.StatsBar
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StatsBar7Cell : Base.StatsCellBase
    {
        /// <summary>
        /// InitializeComponent builds the markup's child views, so without it the card shows
        /// nothing.
        /// </summary>
        public StatsBar7Cell() => InitializeComponent();
    }
}
