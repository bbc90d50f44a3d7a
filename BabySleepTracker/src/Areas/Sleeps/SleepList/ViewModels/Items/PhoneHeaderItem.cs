/*
 * Header row for the sleep list that holds a fixed title and a command for switching display mode.
 */
using System.Windows.Input;
using BabySleepTracker.Infrastructure.Settings;

namespace BabySleepTracker.Areas.Sleeps.SleepList.ViewModels.Items
{
    public sealed class PhoneHeaderItem : SleepListCellItemBase
    {
        public PhoneHeaderItem(string header, ICommand changeModeCommand)
        {
            Header = header;
            ChangeModeCommand = changeModeCommand;
        }

        public string Header { get; }

        public ICommand ChangeModeCommand { get; }

        /// <summary>
        /// Read from the stored preference on each access, so it is true whenever stats are not
        /// shown as tiles.
        /// </summary>
        public bool IsListSelected => !SleepListPreferences.ShowStatsAsTiles;
    }
}
