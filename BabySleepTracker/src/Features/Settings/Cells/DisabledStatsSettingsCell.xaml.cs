/*
 * Code-behind for a settings row that shows its label in the secondary text colour and passes its
 * item to the tap command.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Features.Settings.Cells
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DisabledStatsSettingsCell : ContentView
    {
        public DisabledStatsSettingsCell()
        {
            InitializeComponent();
        }
    }
}
