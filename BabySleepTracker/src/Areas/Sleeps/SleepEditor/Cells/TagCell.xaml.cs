/*
 * Code-behind for a XAML view whose markup is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Areas.Sleeps.SleepEditor.Cells
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TagCell
    {
        public TagCell()
        {
            // Builds the elements declared in XAML; named fields stay null until this runs.
            InitializeComponent();
        }
    }
}
