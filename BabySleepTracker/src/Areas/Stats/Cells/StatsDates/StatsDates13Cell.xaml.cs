/*
 * Code-behind that loads this row's compiled XAML layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Areas.Stats.Cells.StatsDates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StatsDates13Cell : StackLayout
    {
        public StatsDates13Cell()
        {
            // Builds the children declared in the XAML; bindings resolve from the assigned binding
            // context.
            InitializeComponent();
        }
    }
}
