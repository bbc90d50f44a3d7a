/*
 * Code-behind for a statistics row whose XAML layout binds to a SingleStatsCellItem; everything
 * the row shows or does is declared in the markup.
 */
using BabySleepTracker.Infrastructure.Controls.Borders;
using BabySleepTracker.Infrastructure.Controls.Stats.Models;
using BabySleepTracker.Models.Common.Stats.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Infrastructure.Controls.Stats
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SingleStatsCell : ContentView
    {
        #region Constructor

        public SingleStatsCell()
        {
            // Builds the XAML tree; bindings are OneTime, so later changes to the item's
            // properties do not refresh the row.
            InitializeComponent();
        }

        #endregion
    }
}
