/*
 * Code-behind for a Xamarin.Forms content view that loads its XAML-declared layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Areas.Settings.Cells
{
    public partial class SettingsSleepPlaceCell : ContentView
    {
        public SettingsSleepPlaceCell()
        {
            // Builds the XAML-declared child controls, which stay unset until this call.
            InitializeComponent();
        }
    }
}
