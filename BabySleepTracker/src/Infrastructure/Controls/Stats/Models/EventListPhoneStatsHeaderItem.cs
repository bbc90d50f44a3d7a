/*
 * Header row for the phone event stats list, holding the title and a mode-switch command set from
 * outside. It reports list mode whenever EventPreferences does not show stats as tiles.
 */
using System.Windows.Input;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Preferences;
using BabySleepTracker.Infrastructure.ViewModels.Items.Base;

namespace BabySleepTracker.Infrastructure.Controls.Stats.Models
{
    public sealed class EventListPhoneStatsHeaderItem : CellItemBase
    {
        public EventListPhoneStatsHeaderItem(string header)
        {
            Header = header;
        }

        public string Header { get; }
        public ICommand ChangeModeCommand { get; set; }
        public bool IsListSelected => !EventPreferences.ShowStatsAsTiles;
        /// <summary>
        /// Side inset of 8 on phones; on other devices it is 32 in portrait and 48 otherwise.
        /// </summary>
        protected override int LeftRight => DeviceHelper.IsPhone ? 8 : DeviceHelper.IsPortrait ? 32 : 48;
    }
}
