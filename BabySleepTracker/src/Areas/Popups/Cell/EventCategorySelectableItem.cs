/*
 * Adapts an event category DTO into a selectable item whose value is the category's database id
 * and whose text is the category's text, keeping its light and dark colours together as one model.
 */
using BabySleepTracker.Data.Models.Dto.Events;
using BabySleepTracker.Infrastructure.Controls;
using BabySleepTracker.Models;

namespace BabySleepTracker.Areas.Popups.Cell
{
    public sealed class EventCategorySelectableItem : SelectableItem<int>
    {
        public EventCategorySelectableItem(EventCategoryDto category) :
            base(category.DbId, category.Text, false)
        {
            ColorModel = new LightDarkModel(category.ColorLight, category.ColorDark);
        }

        public LightDarkModel ColorModel { get; }
    }
}
