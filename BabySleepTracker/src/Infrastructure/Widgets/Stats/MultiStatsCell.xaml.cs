/*
 * Code-behind for a Grid whose compiled XAML places one tappable stats tile per item in its own
 * column.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Infrastructure.Widgets.Stats
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MultiStatsCell : Grid
    {
        public MultiStatsCell()
        {
            InitializeComponent();
        }
    }
}
