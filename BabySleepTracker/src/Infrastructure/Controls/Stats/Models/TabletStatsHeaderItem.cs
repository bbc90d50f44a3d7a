/*
 * Text-only stats header row whose side inset is 8 on phones, 32 in portrait and 48 otherwise.
 */
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.ViewModels.Items.Base;

namespace BabySleepTracker.Infrastructure.Controls.Stats.Models
{
    public sealed class TabletStatsHeaderItem : CellItemBase
    {
        public TabletStatsHeaderItem(string text)
        {
            Text = text;
        }

        public string Text { get; }
        protected override int LeftRight => DeviceHelper.IsPhone ? 8 : DeviceHelper.IsPortrait ? 32 : 48;
    }
}
