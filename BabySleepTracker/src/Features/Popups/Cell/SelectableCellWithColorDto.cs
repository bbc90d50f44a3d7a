/*
 * Brings event categories, sleep tags and sleep places into one shape so a single popup cell can
 * show any of them with its colours. Each source record is copied into SelectableCellWithColorDto,
 * which is then wrapped by SelectableCellWithColorItem for selection; the DbId becomes the
 * selectable key and Text the label.
 */
using BabySleepTracker.Infrastructure.Controls;
using BabySleepTracker.Models.Common;
using BabySleepTracker.Models.Dto.Events;
using BabySleepTracker.Models.Dto.Sleep;

namespace BabySleepTracker.Features.Popups.Cell
{
    public sealed class SelectableCellWithColorItem : SelectableItem<int>
    {
        public SelectableCellWithColorItem(SelectableCellWithColorDto innerItem) : base(innerItem.DbId, innerItem.Text, false)
        {
            SyncId = innerItem.SyncId;
            Order = innerItem.Order;
            ColorLight = innerItem.ColorLight;
            ColorDark = innerItem.ColorDark;
            // Built once here; ColorLight and ColorDark have no setters, so the model and the raw
            // strings cannot drift apart.
            ColorModel = new LightDarkModel(innerItem.ColorLight, innerItem.ColorDark);
        }

        public string SyncId { get; }
        /// <summary>
        /// Unlike the DTO, Order is settable, so reordering in the popup changes only this item's
        /// copy.
        /// </summary>
        public int Order { get; set; }
        public string ColorLight { get; }
        public string ColorDark { get; }
        public LightDarkModel ColorModel { get; }
    }

    public sealed class SelectableCellWithColorDto
    {
        /// <summary>
        /// All three constructors copy the same six fields.
        /// </summary>
        public SelectableCellWithColorDto(EventCategoryDto dto)
        {
            DbId = dto.DbId;
            SyncId = dto.SyncId;
            Text = dto.Text;
            Order = dto.Order;
            ColorLight = dto.ColorLight;
            ColorDark = dto.ColorDark;
        }

        public SelectableCellWithColorDto(SleepTagDto dto)
        {
            DbId = dto.DbId;
            SyncId = dto.SyncId;
            Text = dto.Text;
            Order = dto.Order;
            ColorLight = dto.ColorLight;
            ColorDark = dto.ColorDark;
        }

        public SelectableCellWithColorDto(SleepPlaceDto dto)
        {
            DbId = dto.DbId;
            SyncId = dto.SyncId;
            Text = dto.Text;
            Order = dto.Order;
            ColorLight = dto.ColorLight;
            ColorDark = dto.ColorDark;
        }

        public int DbId { get; }
        public string SyncId { get; }
        public string Text { get; }
        public int Order { get; }
        public string ColorLight { get; }
        public string ColorDark { get; }
    }
}
