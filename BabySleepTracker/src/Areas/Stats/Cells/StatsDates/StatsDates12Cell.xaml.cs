/*
 * Code-behind for a stack layout row whose children and bindings are declared in compiled markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Areas.Stats.Cells.StatsDates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StatsDates12Cell : StackLayout
    {
        public StatsDates12Cell()
        {
            // Builds the date widget and separator from the markup, so it must run before the row
            // is used.
            InitializeComponent();
        }
    }
}
