/*
 * Wraps a SleepPlaceDto as a cell item. Id and Text are read live from the wrapped DTO's DbId and
 * Header on every access.
 */
using BabySleepTracker.Data.Models.Dto.Sleep;
using BabySleepTracker.Infrastructure.ViewModels.Items.Base;

namespace BabySleepTracker.Areas.Settings.ViewModels.Items
{
    public sealed class SettingsSleepPlaceCellItem : CellItemBase
    {
        public SettingsSleepPlaceCellItem(SleepPlaceDto item)
        {
            InnerItem = item;
        }

        public SleepPlaceDto InnerItem { get; }

        public int Id => InnerItem.DbId;

        public string Text => InnerItem.Header;
    }
}
