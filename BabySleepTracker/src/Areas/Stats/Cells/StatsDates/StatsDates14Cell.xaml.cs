/*
 * Builds the cell's layout from its compiled XAML when constructed.
 */
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Areas.Stats.Cells.StatsDates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StatsDates14Cell : Xamarin.Forms.StackLayout
    {
        public StatsDates14Cell()
        {
            // Creates the child views; bindings resolve against a StatsDatesCellItem context.
            InitializeComponent();
        }
    }
}
