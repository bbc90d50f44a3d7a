/*
 * Code-behind for a stats card whose layout and bindings are declared entirely in its XAML.
 */
using BabySleepTracker.Areas.Stats.Cells.Base;
using BabySleepTracker.Areas.Stats.Controls;
using BabySleepTracker.Areas.Stats.ViewModels.Items;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Areas.Stats.Cells.StatsBar
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StatsBar10Cell : StatsCellBase
    {
        #region Methods

        #region Constructor

        public StatsBar10Cell()
        {
            // Builds the XAML children, whose compiled bindings expect a StatsTextCellItem as the
            // binding context.
            InitializeComponent();
        }
        #endregion
        #endregion
    }
}
