/*
 * Phone header row with a title and a command for switching the stats display. IsListSelected
 * reads EventSettings on every access and reports list mode when stats are not shown as tiles.
 */
using System.Windows.Input;
using BabySleepTracker.Data.Infrastructure.Settings;
using BabySleepTracker.Infrastructure.ViewModels.Items.Base;

namespace BabySleepTracker.Areas.Events.List.ViewModels.Items
{
    public sealed class PhoneStatsHeader : CellItemBase
    {
        public PhoneStatsHeader(string header, ICommand changeModeCommand)
        {
            Header = header;
            ChangeModeCommand = changeModeCommand;
        }

        public string Header { get; }
        public ICommand ChangeModeCommand { get; }
        public bool IsListSelected => !EventSettings.ShowStatsAsTiles;
    }
}
