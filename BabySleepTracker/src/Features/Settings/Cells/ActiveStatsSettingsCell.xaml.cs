/*
 * Code-behind for a cell whose compiled markup binds its label and tap command to a
 * StatsSettingsItemViewModel.
 */
using BabySleepTracker.Features.Settings.ViewModels.Items;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Features.Settings.Cells
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ActiveStatsSettingsCell : ContentView
    {
        public ActiveStatsSettingsCell()
        {
            // Builds the bordered label from markup; the OneTime bindings ignore later changes to
            // TapCommand.
            InitializeComponent();
        }
    }
}
