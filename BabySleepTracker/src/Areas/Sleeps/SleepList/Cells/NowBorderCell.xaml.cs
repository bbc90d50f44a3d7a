/*
 * Code-behind whose constructor only loads the XAML layout, where all visuals and bindings live.
 */
using Xamarin.Forms;

using BabySleepTracker.Infrastructure.Controls;

using BabySleepTracker.Areas.Sleeps.SleepList.ViewModels.Items;

namespace BabySleepTracker.Areas.Sleeps.SleepList.Cells
{
    public partial class NowBorderCell : Grid
    {
        public NowBorderCell()
        {
            // The badge binds CurrentTimeStamp once, so later changes to the item won't update it.
            InitializeComponent();
        }
    }
}
