/*
 * Wraps a SleepTagDto as a cell item whose Id and Text are read live from the DTO.
 */
using BabySleepTracker.Data.Models.Dto.Sleep;
using BabySleepTracker.Infrastructure.Controls;
using BabySleepTracker.Infrastructure.ViewModels.Items.Base;

namespace BabySleepTracker.Areas.Settings.ViewModels.Items
{
    public sealed class SettingsTagCellItem : CellItemBase
    {
        public SettingsTagCellItem(SleepTagDto innerItem)
        {
            InnerItem = innerItem;
            // The colour pair is captured once here, so later changes to the DTO's colours do not
            // reach ColorModel.
            ColorModel = new LightDarkModel(innerItem.ColorLight, innerItem.ColorDark);
        }

        public SleepTagDto InnerItem { get; }

        public int Id => InnerItem.DbId;

        public string Text => InnerItem.Text;

        public LightDarkModel ColorModel { get; }
    }
}
