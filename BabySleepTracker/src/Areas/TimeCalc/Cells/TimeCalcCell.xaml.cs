/*
 * Code-behind that loads this row's compiled XAML layout when constructed.
 */
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Areas.TimeCalc.Cells
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TimeCalcCell
    {
        public TimeCalcCell()
        {
            // Creates the picker, subtotal label and delete button declared in XAML, so it must
            // run before those controls exist.
            InitializeComponent();
        }
    }
}
