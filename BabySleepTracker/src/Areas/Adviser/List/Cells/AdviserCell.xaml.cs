/*
 * Code-behind for the single advice card cell; its compiled XAML expects an AdviserCellItem as
 * BindingContext.
 */
using BabySleepTracker.Areas.Adviser.List.ViewModels.Items;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Areas.Adviser.List.Cells
{
    [XamlCompilation (XamlCompilationOptions.Compile)]
    public partial class AdviserCell : ContentView
    {
        public AdviserCell ()
        {
            // Builds the XAML tree; without it the cell stays empty.
            InitializeComponent ();
        }
    }
}
