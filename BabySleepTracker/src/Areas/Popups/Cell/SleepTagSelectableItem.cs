/*
 * Turns a sleep tag DTO into an unselected selectable item keyed by its database id, keeping its
 * light and dark colours together in one model.
 */
using BabySleepTracker.Data.Models.Dto.Sleep;
using BabySleepTracker.Infrastructure.Controls;
using BabySleepTracker.Models;

namespace BabySleepTracker.Areas.Popups.Cell
{
    public sealed class SleepTagSelectableItem : SelectableItem<int>
    {
        public SleepTagSelectableItem(SleepTagDto dto) : base(dto.DbId, dto.Text, false)
        {
            ColorModel = new LightDarkModel(dto.ColorLight, dto.ColorDark);
        }

        public LightDarkModel ColorModel { get; }
    }
}
