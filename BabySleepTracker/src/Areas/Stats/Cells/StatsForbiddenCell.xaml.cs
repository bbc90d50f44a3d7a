/*
 * Code-behind that only loads the compiled XAML markup, which binds the cell's tap command, header
 * and notice.
 */
using BabySleepTracker.Infrastructure.Controls.Layouts;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Areas.Stats.Cells
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StatsForbiddenCell : StackLayoutWithTap
    {
        public StatsForbiddenCell()
        {
            // Builds the child views and bindings that the markup declares.
            InitializeComponent();
        }
    }
}
