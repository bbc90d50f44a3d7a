/*
 * Code-behind for the two-column cell; its XAML binds LeftCell one time, so replacing LeftCell
 * later doesn't update the card.
 */
using BabySleepTracker.Areas.Adviser.List.ViewModels.Items;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Areas.Adviser.List.Cells
{
    [XamlCompilation (XamlCompilationOptions.Compile)]
    public partial class AdviserDoubleCell : Grid
    {
        public AdviserDoubleCell ()
        {
            // Builds the grid and its bound child control from XAML.
            InitializeComponent ();
        }
    }
}
