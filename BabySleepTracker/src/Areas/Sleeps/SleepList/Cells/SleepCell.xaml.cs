/*
 * Code-behind for the sleep log cell, whose layout, bindings and tap commands all live in the
 * XAML.
 */
using BabySleepTracker.Areas.Sleeps.SleepList.ViewModels.Items;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Areas.Sleeps.SleepList.Cells
{
    public partial class SleepCell : ContentView
    {
        public SleepCell()
        {
            // Builds the XAML controls; none exist until this returns.
            InitializeComponent();
        }
    }
}
