/*
 * Wraps an EventCategoryDto as a cell item, forwarding its DbId and Text.
 */
using BabySleepTracker.Data.Models.Dto.Events;
using BabySleepTracker.Infrastructure.Controls;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.ViewModels.Items.Base;

namespace BabySleepTracker.Areas.Settings.ViewModels.Items
{
    public sealed class StatsEventCategoryItem : CellItemBase
    {
        public EventCategoryDto InnerItem { get; }

        public StatsEventCategoryItem(EventCategoryDto innerItem)
        {
            InnerItem = innerItem;
        }

        public int DbId => InnerItem.DbId;

        public string Text => InnerItem.Text;

        /// <summary>
        /// Builds a fresh LightDarkModel from the DTO's current light and dark colours on every
        /// read, so colour changes to the DTO show up here.
        /// </summary>
        public LightDarkModel ColorModel => new LightDarkModel(InnerItem.ColorLight, InnerItem.ColorDark);
    }
}
