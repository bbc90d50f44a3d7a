/*
 * Code-behind for a row layout whose children and bindings are all defined in its compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Features.Stats.Cells.StatsDates
{
    [XamlCompilation (XamlCompilationOptions.Compile)]
    public partial class StatsDatesCell : StackLayout
    {
        public StatsDatesCell ()
        {
            // Builds the children from XAML; their OneTime bindings read the row's data once, so
            // later changes won't appear.
            InitializeComponent ();
        }
    }
}
