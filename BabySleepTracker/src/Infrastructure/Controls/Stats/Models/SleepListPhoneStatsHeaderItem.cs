/*
 * Sleep-list header row with a title and a mode-switch command set from outside. It reports list
 * mode whenever SleepPreferences does not show stats as tiles, and reads that setting on each
 * access.
 */
using System.Windows.Input;
using BabySleepTracker.Features.Sleeps.SleepList.ViewModels.Items;
using BabySleepTracker.Infrastructure.Preferences;

namespace BabySleepTracker.Infrastructure.Controls.Stats.Models
{
    public sealed class SleepListPhoneStatsHeaderItem : SleepListCellItemBase
    {
        public SleepListPhoneStatsHeaderItem(string header)
        {
            Header = header;
        }

        public string Header { get; }
        public ICommand ChangeModeCommand { get; set; }
        public bool IsListSelected => !SleepPreferences.ShowStatsAsTiles;
    }
}
